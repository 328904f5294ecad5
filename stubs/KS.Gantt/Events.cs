// Replacement for the KS.Gantt chart library (no registry serves it): the event arguments that
// the chart and the grid raise.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KS.Gantt
{
    public class GanttCancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class GanttItemEventArgs : EventArgs
    {
        public GanttItemEventArgs(GanttItem AItem)
        {
            Item = AItem;
        }

        public GanttItem Item { get; private set; }
    }

    public class GanttItemCancelEventArgs : GanttItemEventArgs
    {
        public GanttItemCancelEventArgs(GanttItem AItem) : base(AItem)
        {
        }

        public bool Cancel { get; set; }
    }

    public class GanttItemMouseEventArgs : GanttItemEventArgs
    {
        public GanttItemMouseEventArgs(GanttItem AItem, MouseEventArgs AMouse) : base(AItem)
        {
            Mouse = AMouse;
        }

        public MouseEventArgs Mouse { get; private set; }
    }

    public class GanttItemDrawEventArgs : GanttItemEventArgs
    {
        public GanttItemDrawEventArgs(GanttItem AItem, Graphics AGraphics) : base(AItem)
        {
            Graphics = AGraphics;
        }

        public Graphics Graphics { get; private set; }
    }
}
