/*
 * Sets up what every test in the project shares: a real form hosting the plug-in, the recorded
 * host events, and helpers that reach private controls and protected input handlers by reflection.
 * Each test class derives from PluginTestBase, so xUnit builds a fresh form and plug-in for every
 * test through the constructor and closes them in Dispose. RecordingEvents stands in for the host:
 * it logs each callback as a name with its arguments and answers the permission questions from its
 * public fields. AddPlan gives the tests a fixed five-task plan starting at Day0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using KS.Gantt;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GanttPlugin.Tests
{
    /// <summary>
    /// The host's side of the events: records each one and answers as the test sets.
    /// </summary>
    public class RecordingEvents : IGanttInterfaceEvents
    {
        /// <summary>
        /// The log in call order; tests compare or filter its strings.
        /// </summary>
        public readonly List<string> Events = new List<string>();
        /// <summary>
        /// Answers returned by the permission callbacks. CancelUpdate starts false, so updates go
        /// through unless a test sets it.
        /// </summary>
        public bool CanEdit = true, CanMove = true, CanResize = true, CancelUpdate;

        /// <summary>
        /// Formats a record as Name(arg,arg) with the arguments joined by commas; with no arguments
        /// it is Name().
        /// </summary>
        private void Add(string AName, params object[] AArgs)
        {
            Events.Add(AName + "(" + string.Join(",", AArgs) + ")");
        }

        public int OnDebugAction(string AParam) { Add("OnDebugAction", AParam); return 0; }
        /// <summary>
        /// Only the button and header flag are recorded, so the record is the same wherever the
        /// click lands.
        /// </summary>
        public void OnDataGridMouseUp(int AX, int AY, int AButton, bool AHeader) { Add("OnDataGridMouseUp", AButton, AHeader); }
        public void OnDiagramMouseUp(int AX, int AY, int AButton) { Add("OnDiagramMouseUp", AButton); }
        public void OnFilterTextChanged(string AText) { Add("OnFilterTextChanged", AText); }
        public void OnItemUpdated(string AKey, int AItemType, string AColumnKey) { Add("OnItemUpdated", AKey, AItemType, AColumnKey); }
        /// <summary>
        /// Returns CancelUpdate, where true stops the edit, as the grid tests check; the item type
        /// is not recorded.
        /// </summary>
        public bool OnItemUpdating(string AKey, int AItemType, string AColumnKey, string ANewValue) { Add("OnItemUpdating", AKey, AColumnKey, ANewValue); return CancelUpdate; }
        public bool OnCanEditItem(string AKey, int AItemType, string APropertyKey) { Add("OnCanEditItem", AKey, APropertyKey); return CanEdit; }
        public bool OnCanMovingItems() { Add("OnCanMovingItems"); return CanMove; }
        public bool OnCanResizingItems() { Add("OnCanResizingItems"); return CanResize; }
        public void OnSelectedRowIndexChanged() { Add("OnSelectedRowIndexChanged"); }
        public void OnPrintInPreview(bool ACancel) { Add("OnPrintInPreview", ACancel); }
        public void OnDateTimeIntervalChanged(int AInterval) { Add("OnDateTimeIntervalChanged", AInterval); }
        public void OnPopupMenuGanntItem(bool AMoney, string ATaskKey) { Add("OnPopupMenuGanntItem", AMoney, ATaskKey); }
        public void OnDiagramTaskSelected(string ATaskKey) { Add("OnDiagramTaskSelected", ATaskKey); }
        public void OnDiagramSelectionChanged() { Add("OnDiagramSelectionChanged"); }
        public void OnSomeItemsMouseEdited() { Add("OnSomeItemsMouseEdited"); }
        public void OnDiagramMouseDown(int AX, int AY) { Add("OnDiagramMouseDown"); }
    }

    /// <summary>
    /// Each test gets the plug-in shown in a form, as a host shows it, after Init and
    /// SetInterfaceEvents.
    /// </summary>
    public abstract class PluginTestBase : IDisposable
    {
        /// <summary>
        /// Whole and half days are added to it to build task dates and print ranges.
        /// </summary>
        protected const double Day0 = 46370; // 2026-12-14, an OLE Automation date
        protected readonly Form Host = new Form();
        protected readonly HdrVPluginGantt Plugin = new HdrVPluginGantt();
        protected readonly IGanttInterface Gantt;
        protected readonly RecordingEvents Events = new RecordingEvents();

        /// <summary>
        /// Order: the form is shown, then Init runs, then SetInterfaceEvents, so callbacks raised
        /// during Init never reach Events.
        /// </summary>
        protected PluginTestBase()
        {
            Gantt = Plugin;
            Host.ClientSize = new Size(1000, 500);
            Plugin.Dock = DockStyle.Fill;
            Host.Controls.Add(Plugin);
            Host.Show();
            Gantt.Init();
            Gantt.SetInterfaceEvents(Events);
            // Runs the messages queued by showing the form, so layout is done before a test reads
            // positions.
            Application.DoEvents();
        }

        /// <summary>
        /// Disposing the form also disposes the plug-in, its child control.
        /// </summary>
        public void Dispose()
        {
            Host.Close();
            Host.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of HdrVPluginGantt by name; a wrong name makes GetField
        /// return null, and the call then throws.
        /// </summary>
        protected T Field<T>(string AName)
        {
            return (T)typeof(HdrVPluginGantt).GetField(AName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Plugin);
        }

        /// <summary>
        /// Chart, MoneyChart and Grid are read anew on each access.
        /// </summary>
        protected Gantt Chart { get { return Field<Gantt>("GanttD"); } }
        protected Gantt MoneyChart { get { return Field<Gantt>("GanttDMoney"); } }
        protected GanttDataGrid Grid { get { return Field<GanttDataGrid>("GanttDG"); } }

        /// <summary>
        /// Calls a control's own protected handler, as Windows Forms does for input.
        /// </summary>
        protected static void Raise(Control AControl, string AHandler, EventArgs AArgs)
        {
            MethodInfo lMethod = null;
            // Walks from the control's own type up through its base types until one declares the
            // handler with exactly the argument's type. If no type has it, the walk reaches a null
            // type and throws.
            for (Type t = AControl.GetType(); lMethod == null; t = t.BaseType)
                lMethod = t.GetMethod(AHandler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { AArgs.GetType() }, null);
            lMethod.Invoke(AControl, new object[] { AArgs });
        }

        protected static MouseEventArgs Mouse(Point APoint, MouseButtons AButton = MouseButtons.Left)
        {
            // One click, no wheel delta.
            return new MouseEventArgs(AButton, 1, APoint.X, APoint.Y, 0);
        }

        protected static void Key(Control AControl, Keys AKey)
        {
            Raise(AControl, "OnKeyDown", new KeyEventArgs(AKey));
        }

        protected static Bitmap Paint(Control AControl)
        {
            // Renders the whole control into a bitmap of its own size, so pixels are read at
            // control coordinates.
            Bitmap lBitmap = new Bitmap(AControl.Width, AControl.Height);
            AControl.DrawToBitmap(lBitmap, new Rectangle(0, 0, lBitmap.Width, lBitmap.Height));
            return lBitmap;
        }

        /// <summary>
        /// Three tasks, the second with two children, so it becomes a group; its task list is 1, 4, 5, 3.
        /// </summary>
        protected void AddPlan()
        {
            // One update around the five adds. Task 1 runs Day0 to Day0 + 4; 4 and 5 split the
            // group's Day0 + 4 to Day0 + 10; 3 runs Day0 + 10 to Day0 + 12. The last argument 2 on
            // 4 and 5 names their parent.
            Gantt.BeginUpdate();
            Gantt.AddTask("Design", Day0, Day0 + 4, "1", "r1", "");
            Gantt.AddTask("Build", Day0 + 4, Day0 + 10, "2", "r2", "");
            Gantt.AddTask("Frame", Day0 + 4, Day0 + 7, "4", "r4", "2");
            Gantt.AddTask("Roof", Day0 + 7, Day0 + 10, "5", "r5", "2");
            Gantt.AddTask("Review", Day0 + 10, Day0 + 12, "3", "r3", "");
            Gantt.EndUpdate();
        }
    }
}
