// Replacement for the KS.Gantt chart library (no registry serves it): the chart control. It holds
// tasks, groups, resources and calendars, lays them out one row each (the task chart, or the
// resource chart with each resource's tasks under it), paints a date header and the bars, and lets
// a person select, move and resize bars with the mouse.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using KS.Gantt.Calendars;
using Calendar = KS.Gantt.Calendars.Calendar;

namespace KS.Gantt
{
    public class Gantt : Control, ISupportInitialize
    {
        public delegate void BeforeMovingItemsEventHandler(object sender, GanttCancelEventArgs e);
        public delegate void BeforeResizingItemsEventHandler(object sender, GanttCancelEventArgs e);
        public delegate void ItemClickEventHandler(object sender, GanttItemMouseEventArgs e);
        public delegate void ItemSelectedEventHandler(object sender, GanttItemCancelEventArgs e);
        public delegate void SelectionChangedEventHandler(object sender);
        public delegate void AfterDrawItemEventHandler(object sender, GanttItemDrawEventArgs e);

        /// <summary>
        /// The task chart and the resource chart.
        /// </summary>
        public enum ViewModes { Gantt, Resources }
        public enum ResourceViewFilters { DisplayGantt }
        public enum ItemTextDisplayModes { None, Right }

        public event BeforeMovingItemsEventHandler BeforeMovingItems;
        public event EventHandler ItemsMoved;
        public event BeforeResizingItemsEventHandler BeforeResizingItems;
        public event EventHandler ItemsResized;
        public event ItemClickEventHandler ItemClick;
        public event ItemSelectedEventHandler ItemSelected;
        public event SelectionChangedEventHandler SelectionChanged;
        public event AfterDrawItemEventHandler AfterDrawItem;

        /// <summary>
        /// Raised when rows, dates, selection or scrolling change, so the joined grid repaints.
        /// </summary>
        internal event EventHandler DataChanged;

        private const int DRAG_START = 3;
        private const int RESIZE_GRIP = 4;

        private readonly GanttItemCollection<TaskItem> m_Tasks;
        private readonly GanttItemCollection<GroupItem> m_Groups;
        private readonly GanttItemCollection<ResourceItem> m_Resources;
        private readonly Collection<Calendar> m_CalendarList = new Collection<Calendar>();
        private readonly List<GanttItem> m_SelectedItems = new List<GanttItem>();
        private readonly HeaderManager m_HeaderManager = new HeaderManager();
        private readonly Calendar m_DefaultCalendar = new Calendar();
        private ViewModes m_ViewMode = ViewModes.Gantt;
        private DateTime m_StartDate = DateTime.Today.AddMonths(-1);
        private DateTime m_EndDate = DateTime.Today.AddMonths(1);
        private int m_ScrollOffsetY;
        private int m_LayoutSuspended;
        private GanttItem m_DragItem;
        private Point m_DragStart;
        private bool m_DragResize;
        private bool m_Dragging;
        private Dictionary<TaskItem, DateTime[]> m_DragOrigins;

        public Gantt()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            m_Tasks = new GanttItemCollection<TaskItem>(this);
            m_Groups = new GanttItemCollection<GroupItem>(this);
            m_Resources = new GanttItemCollection<ResourceItem>(this);
            m_CalendarList.Add(m_DefaultCalendar);
            Project = new Project(this);
            RowHeight = 20;
            BarHeight = 12;
            PercentBarDeflate = new Size(0, 6);
            ItemTextDisplay = ItemTextDisplayModes.Right;
            SetDefaultStyles();
        }

        public GanttItemCollection<TaskItem> Tasks { get { return m_Tasks; } }
        public GanttItemCollection<GroupItem> Groups { get { return m_Groups; } }
        public GanttItemCollection<ResourceItem> Resources { get { return m_Resources; } }
        public Collection<Calendar> CalendarList { get { return m_CalendarList; } }
        public Calendar DefaultCalendar { get { return m_DefaultCalendar; } }
        public HeaderManager HeaderManager { get { return m_HeaderManager; } }
        public Project Project { get; private set; }

        public ReadOnlyCollection<GanttItem> SelectedItems { get { return m_SelectedItems.AsReadOnly(); } }

        public BarFormatStyle DefaultGroupLineStyle { get; set; }
        public BarFormatStyle WeekendFormatStyle { get; set; }
        public LineFormatStyle RelationLineStyle { get; set; }
        public ImageList GanttItemImages { get; set; }
        public Size PercentBarDeflate { get; set; }
        public Granularities Granularity { get; set; }
        public TaskItem.DurationTypes DefaultDurationType { get; set; }
        public TaskItem.TaskTypes DefaultTaskType { get; set; }
        public ResourceViewFilters ResourceViewFilter { get; set; }
        public ItemTextDisplayModes ItemTextDisplay { get; set; }
        public string DurationSuffix { get; set; }
        public string WeekPrefix { get; set; }
        public bool ShowIcons { get; set; }
        public bool GridLines { get; set; }
        public bool AllowItemAddNew { get; set; }
        public int BarHeight { get; set; }
        public int RowHeight { get; set; }

        public ViewModes ViewMode
        {
            get { return m_ViewMode; }
            set { m_ViewMode = value; OnDataChanged(); }
        }

        /// <summary>
        /// First date of the visible range.
        /// </summary>
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; OnDataChanged(); }
        }

        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; OnDataChanged(); }
        }

        /// <summary>
        /// Vertical scroll in pixels: 0 at the top, negative further down.
        /// </summary>
        public int ScrollOffsetY
        {
            get { return m_ScrollOffsetY; }
            set
            {
                int lMin = Math.Min(0, Height - TotalHeight());
                m_ScrollOffsetY = Math.Max(lMin, Math.Min(0, value));
                OnDataChanged();
            }
        }

        public int MaxRowIndex
        {
            get { return GetRows().Count - 1; }
        }

        public void SetDefaultStyles()
        {
            DefaultGroupLineStyle = new BarFormatStyle();
            DefaultGroupLineStyle.BackgroundStyle.Color = Color.Black;
            WeekendFormatStyle = new BarFormatStyle();
            WeekendFormatStyle.BackgroundStyle.Color = Color.WhiteSmoke;
            RelationLineStyle = new LineFormatStyle();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Removes every task, group and resource; calendars stay.
        /// </summary>
        public void ClearData()
        {
            SuspendItemLayout();
            m_Tasks.Clear();
            m_Groups.Clear();
            m_Resources.Clear();
            ResumeItemLayout();
        }

        public void AddTask(TaskItem ATask)
        {
            m_Tasks.Add(ATask);
        }

        public GroupItem AddGroup(string AText)
        {
            GroupItem lGroup = new GroupItem();
            lGroup.Text = AText;
            m_Groups.Add(lGroup);
            return lGroup;
        }

        public void AddResource(ResourceItem AResource)
        {
            m_Resources.Add(AResource);
        }

        internal Calendar FindCalendar(string AKey)
        {
            return m_CalendarList.FirstOrDefault(c => c.Key == AKey);
        }

        /// <summary>
        /// Layout waits until every SuspendItemLayout has been resumed.
        /// </summary>
        public void SuspendItemLayout()
        {
            m_LayoutSuspended++;
        }

        public void ResumeItemLayout()
        {
            if (m_LayoutSuspended > 0)
                m_LayoutSuspended--;
            OnDataChanged();
        }

        /// <summary>
        /// Stretches each group over its children, then lays the rows out again.
        /// </summary>
        public void AutoMoveItems()
        {
            SuspendItemLayout();
            foreach (GroupItem lGroup in m_Groups)
                FitGroup(lGroup);
            ResumeItemLayout();
        }

        private void FitGroup(GroupItem AGroup)
        {
            if (AGroup.ChildCount == 0)
                return;
            foreach (GroupItem lChild in AGroup.ChildItems.OfType<GroupItem>())
                FitGroup(lChild);
            AGroup.StartDate = AGroup.ChildItems.Min(c => c.StartDate);
            AGroup.EndDate = AGroup.ChildItems.Max(c => c.EndDate);
        }

        /// <summary>
        /// Sets the visible range to cover every row, with a margin for the texts.
        /// </summary>
        public void ZoomToFit()
        {
            List<GanttItem> lRows = GetRows();
            if (lRows.Count == 0)
                return;
            DateTime lStart = lRows.Min(r => r.StartDate);
            DateTime lEnd = lRows.Max(r => r.EndDate);
            TimeSpan lMargin = TimeSpan.FromTicks(Math.Max((lEnd - lStart).Ticks / 10, TimeSpan.TicksPerDay));
            m_StartDate = lStart - lMargin;
            EndDate = lEnd + lMargin;
        }

        public void ZoomIn()
        {
            EndDate = m_StartDate + TimeSpan.FromTicks(Math.Max((m_EndDate - m_StartDate).Ticks / 2, TimeSpan.TicksPerHour));
        }

        public void ZoomOut()
        {
            EndDate = m_StartDate + TimeSpan.FromTicks((m_EndDate - m_StartDate).Ticks * 2);
        }

        public double CalcProjectCost()
        {
            return m_Tasks.Sum(t => t.Resources.Sum(r => r.Unit * r.Resource.CostPerHour));
        }

        public double CalcProjectCost(ResourceItem AResource)
        {
            return m_Tasks.Sum(t => t.Resources.Where(r => r.Resource == AResource).Sum(r => r.Unit * r.Resource.CostPerHour));
        }

        public void SelectGanttItem(GanttItem AItem)
        {
            if (AItem != null && !m_SelectedItems.Contains(AItem))
            {
                m_SelectedItems.Add(AItem);
                OnDataChanged();
            }
        }

        public void SelectNone()
        {
            m_SelectedItems.Clear();
            OnDataChanged();
        }

        /// <summary>
        /// Scrolls the item's row into view, and moves the date range onto its bar when the bar lies
        /// outside it.
        /// </summary>
        public void EnsureItemVisible(GanttItem AItem)
        {
            int lRow = GetRows().IndexOf(AItem);
            if (lRow < 0)
                return;
            if (AItem.EndDate < m_StartDate || AItem.StartDate > m_EndDate)
            {
                TimeSpan lSpan = m_EndDate - m_StartDate;
                m_StartDate = AItem.StartDate;
                m_EndDate = m_StartDate + lSpan;
            }
            int lTop = RowTop(lRow);
            if (lTop < HeaderManager.Height)
                ScrollOffsetY += HeaderManager.Height - lTop;
            else if (lTop + RowHeight > Height)
                ScrollOffsetY -= lTop + RowHeight - Height;
            else
                OnDataChanged();
        }

        public void ScrollUp()
        {
            ScrollOffsetY += RowHeight;
        }

        public void ScrollDown()
        {
            ScrollOffsetY -= RowHeight;
        }

        public GanttItem ItemByRowIndex(int ARowIndex)
        {
            List<GanttItem> lRows = GetRows();
            return (ARowIndex >= 0 && ARowIndex < lRows.Count) ? lRows[ARowIndex] : null;
        }

        /// <summary>
        /// Height of the header and all rows.
        /// </summary>
        public int TotalHeight()
        {
            return HeaderManager.Height + GetRows().Count * RowHeight;
        }

        /// <summary>
        /// The rows in order. The task chart follows the order of Tasks, with each group at the place
        /// of its first task and its children under it; the resource chart shows each resource
        /// followed by its assigned tasks. Hidden items and the content of collapsed groups have no
        /// row.
        /// </summary>
        internal List<GanttItem> GetRows()
        {
            List<GanttItem> lRows = new List<GanttItem>();
            if (m_ViewMode == ViewModes.Resources)
            {
                foreach (ResourceItem lResource in m_Resources.Where(r => r.Visible))
                {
                    lRows.Add(lResource);
                    if (lResource.IsExpanded)
                        lRows.AddRange(lResource.AssignedTasks.Where(t => t.Visible));
                }
            }
            else
            {
                Dictionary<GanttItem, int> lRanks = new Dictionary<GanttItem, int>();
                for (int i = 0; i < m_Tasks.Count; i++)
                    lRanks[m_Tasks[i]] = i;
                IEnumerable<GanttItem> lRoots = m_Tasks.Where(t => t.ParentItem == null).Cast<GanttItem>()
                    .Concat(m_Groups.Where(g => g.ParentItem == null));
                foreach (GanttItem lRoot in lRoots.OrderBy(r => RowRank(r, lRanks)).ToList())
                    AddRows(lRows, lRoot, lRanks);
            }
            return lRows;
        }

        private void AddRows(List<GanttItem> ARows, GanttItem AItem, Dictionary<GanttItem, int> ARanks)
        {
            if (!AItem.Visible)
                return;
            ARows.Add(AItem);
            GroupItem lGroup = AItem as GroupItem;
            if (lGroup != null && lGroup.IsExpanded)
                foreach (GanttItem lChild in lGroup.ChildItems.OrderBy(c => RowRank(c, ARanks)).ToList())
                    AddRows(ARows, lChild, ARanks);
        }

        /// <summary>
        /// A task's place in Tasks; a group's is that of its first task.
        /// </summary>
        private static int RowRank(GanttItem AItem, Dictionary<GanttItem, int> ARanks)
        {
            int lRank;
            if (!ARanks.TryGetValue(AItem, out lRank))
            {
                GroupItem lGroup = AItem as GroupItem;
                lRank = lGroup == null ? int.MaxValue : lGroup.ChildItems.Select(c => RowRank(c, ARanks)).DefaultIfEmpty(int.MaxValue).Min();
                ARanks[AItem] = lRank;
            }
            return lRank;
        }

        internal void OnItemRemoved(GanttItem AItem)
        {
            m_SelectedItems.Remove(AItem);
            OnDataChanged();
        }

        internal void OnDataChanged()
        {
            if (m_LayoutSuspended > 0)
                return;
            LayoutRows();
            Invalidate();
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        private List<GanttItem> LayoutRows()
        {
            List<GanttItem> lRows = GetRows();
            for (int i = 0; i < lRows.Count; i++)
            {
                GanttItem lItem = lRows[i];
                int lLeft = DateToX(lItem.StartDate);
                int lTop = RowTop(i) + (RowHeight - BarHeight) / 2;
                if (lItem.ItemType == GanttItemType.Milestone)
                    lItem.Bounds = new Rectangle(lLeft - BarHeight / 2, lTop, BarHeight, BarHeight);
                else
                    lItem.Bounds = new Rectangle(lLeft, lTop, Math.Max(DateToX(lItem.EndDate) - lLeft, 1), BarHeight);
            }
            return lRows;
        }

        private int RowTop(int ARow)
        {
            return HeaderManager.Height + m_ScrollOffsetY + ARow * RowHeight;
        }

        private double DaysPerPixel
        {
            get { return Math.Max((m_EndDate - m_StartDate).TotalDays, 1.0 / 24) / Math.Max(Width, 1); }
        }

        private int DateToX(DateTime ADate)
        {
            return (int)Math.Round((ADate - m_StartDate).TotalDays / DaysPerPixel);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            OnDataChanged();
        }

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            List<GanttItem> lRows = LayoutRows();
            int lTop = HeaderManager.Height;
            g.SetClip(new Rectangle(0, lTop, Width, Math.Max(Height - lTop, 0)));
            if ((m_EndDate - m_StartDate).TotalDays < 5000)
                for (DateTime d = m_StartDate.Date; d < m_EndDate; d = d.AddDays(1))
                    if (!m_DefaultCalendar.IsWorkingDate(d))
                        WeekendFormatStyle.BackgroundStyle.FillRectangle(g, new Rectangle(DateToX(d), lTop, DateToX(d.AddDays(1)) - DateToX(d), Height - lTop));
            if (GridLines)
                for (int i = 1; i <= lRows.Count; i++)
                    g.DrawLine(SystemPens.ControlLight, 0, RowTop(i), Width, RowTop(i));
            foreach (TaskItem lTask in lRows.OfType<TaskItem>().Distinct())
                foreach (TaskRelation lRelation in lTask.Dependencies)
                    if (lRows.Contains(lRelation.Task))
                        DrawRelation(g, lRelation, lTask);
            foreach (GanttItem lItem in lRows)
            {
                DrawItem(g, lItem);
                if (AfterDrawItem != null)
                    AfterDrawItem(this, new GanttItemDrawEventArgs(lItem, g));
            }
            g.ResetClip();
            DrawHeader(g);
            base.OnPaint(e);
        }

        private void DrawItem(Graphics g, GanttItem AItem)
        {
            Rectangle r = AItem.Bounds;
            BarFormatStyle lStyle = AItem.FormatStyle;
            if (AItem is GroupItem)
            {
                Rectangle lLine = new Rectangle(r.X, r.Y, r.Width, r.Height / 2);
                DefaultGroupLineStyle.BackgroundStyle.FillRectangle(g, lLine);
                using (Brush lBrush = new SolidBrush(DefaultGroupLineStyle.BackgroundStyle.Color))
                {
                    g.FillPolygon(lBrush, new[] { new Point(r.X, lLine.Bottom), new Point(r.X + r.Height / 2, lLine.Bottom), new Point(r.X, r.Bottom) });
                    g.FillPolygon(lBrush, new[] { new Point(r.Right, lLine.Bottom), new Point(r.Right - r.Height / 2, lLine.Bottom), new Point(r.Right, r.Bottom) });
                }
            }
            else if (AItem.ItemType == GanttItemType.Milestone)
            {
                Point[] lDiamond = { new Point(r.X + r.Width / 2, r.Y), new Point(r.Right, r.Y + r.Height / 2),
                    new Point(r.X + r.Width / 2, r.Bottom), new Point(r.X, r.Y + r.Height / 2) };
                using (Brush lBrush = new SolidBrush(lStyle.BackgroundStyle.Color))
                    g.FillPolygon(lBrush, lDiamond);
                using (Pen lPen = new Pen(lStyle.BorderStyle.Color))
                    g.DrawPolygon(lPen, lDiamond);
            }
            else
            {
                lStyle.BackgroundStyle.FillRectangle(g, r);
                Rectangle lDone = r;
                lDone.Inflate(-PercentBarDeflate.Width / 2, -PercentBarDeflate.Height / 2);
                lDone.Width = (int)(lDone.Width * Math.Max(0, Math.Min(1, ((TaskItem)AItem).PercentDone)));
                using (Brush lBrush = new SolidBrush(ControlPaint.Dark(lStyle.BackgroundStyle.Color)))
                    g.FillRectangle(lBrush, lDone);
                lStyle.BorderStyle.DrawBox(g, r);
            }
            if (m_SelectedItems.Contains(AItem))
            {
                Rectangle lFocus = r;
                lFocus.Inflate(2, 2);
                using (Pen lPen = new Pen(SystemColors.Highlight) { DashStyle = DashStyle.Dot })
                    g.DrawRectangle(lPen, lFocus);
            }
            int lTextLeft = r.Right + 4;
            if (ShowIcons && GanttItemImages != null && AItem.ImageIndex >= 0 && AItem.ImageIndex < GanttItemImages.Images.Count)
            {
                g.DrawImage(GanttItemImages.Images[AItem.ImageIndex], lTextLeft, r.Y + (r.Height - GanttItemImages.ImageSize.Height) / 2);
                lTextLeft += GanttItemImages.ImageSize.Width + 2;
            }
            if (ItemTextDisplay == ItemTextDisplayModes.Right && !string.IsNullOrEmpty(AItem.Text))
            {
                Font lFont = lStyle.ForegroundStyle.Font ?? Font;
                using (Brush lBrush = new SolidBrush(lStyle.ForegroundStyle.Color))
                    g.DrawString(AItem.Text, lFont, lBrush, lTextLeft, r.Y + (r.Height - lFont.Height) / 2);
            }
        }

        /// <summary>
        /// A line from the side of the source bar that the relation type names (start or finish)
        /// to the named side of the target bar, ending in an arrow; dashed when soft.
        /// </summary>
        private void DrawRelation(Graphics g, TaskRelation ARelation, TaskItem ATarget)
        {
            Rectangle lFrom = ARelation.Task.Bounds;
            Rectangle lTo = ATarget.Bounds;
            TaskRelationTypes lType = ARelation.TaskRelationType;
            bool lFromStart = lType == TaskRelationTypes.Start_to_Start || lType == TaskRelationTypes.Start_to_Finish;
            bool lToStart = lType == TaskRelationTypes.Start_to_Start || lType == TaskRelationTypes.Finish_to_Start;
            int x1 = lFromStart ? lFrom.Left : lFrom.Right;
            int x2 = lToStart ? lTo.Left : lTo.Right;
            int y1 = lFrom.Y + lFrom.Height / 2;
            int y2 = lTo.Y + lTo.Height / 2;
            int xm = x1 + (lFromStart ? -6 : 6);
            int lArrow = lToStart ? -5 : 5;
            using (Pen lPen = new Pen(RelationLineStyle.Color))
            using (Brush lBrush = new SolidBrush(RelationLineStyle.Color))
            {
                if (ARelation.TaskRelationMode == TaskRelationModes.Soft)
                    lPen.DashStyle = DashStyle.Dash;
                g.DrawLines(lPen, new[] { new Point(x1, y1), new Point(xm, y1), new Point(xm, y2), new Point(x2, y2) });
                g.FillPolygon(lBrush, new[] { new Point(x2, y2), new Point(x2 + lArrow, y2 - 4), new Point(x2 + lArrow, y2 + 4) });
            }
        }

        /// <summary>
        /// The month row and the week row when they are visible, else a row of day numbers.
        /// </summary>
        private void DrawHeader(Graphics g)
        {
            g.FillRectangle(SystemBrushes.Control, 0, 0, Width, HeaderManager.Height);
            int y = 0;
            if (HeaderManager.MonthHeader.Visible)
            {
                DrawHeaderRow(g, y, new DateTime(m_StartDate.Year, m_StartDate.Month, 1), d => d.AddMonths(1), d => d.ToString("MMMM yyyy"));
                y += HeaderManager.RowHeight;
            }
            if (HeaderManager.WeekHeader.Visible)
            {
                DateTime lMonday = m_StartDate.Date.AddDays(-(((int)m_StartDate.DayOfWeek + 6) % 7));
                DrawHeaderRow(g, y, lMonday, d => d.AddDays(7), d => WeekPrefix + " " +
                    CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday));
                y += HeaderManager.RowHeight;
            }
            if (y == 0)
                DrawHeaderRow(g, y, m_StartDate.Date, d => d.AddDays(1), d => d.Day.ToString());
            g.DrawLine(SystemPens.ControlDark, 0, HeaderManager.Height - 1, Width, HeaderManager.Height - 1);
        }

        private void DrawHeaderRow(Graphics g, int y, DateTime AFirst, Func<DateTime, DateTime> ANext, Func<DateTime, string> AText)
        {
            int lCount = 0;
            for (DateTime d = AFirst; d < m_EndDate && lCount < 2000; d = ANext(d), lCount++)
            {
                int x1 = Math.Max(DateToX(d), 0);
                int x2 = Math.Min(DateToX(ANext(d)), Width);
                g.DrawLine(SystemPens.ControlDark, x2, y, x2, y + HeaderManager.RowHeight);
                string lText = AText(d);
                if (g.MeasureString(lText, Font).Width < x2 - x1)
                    g.DrawString(lText, Font, SystemBrushes.ControlText, x1 + 2, y + (HeaderManager.RowHeight - Font.Height) / 2);
            }
            g.DrawLine(SystemPens.ControlDark, 0, y + HeaderManager.RowHeight - 1, Width, y + HeaderManager.RowHeight - 1);
        }

        #endregion

        #region Mouse

        private GanttItem ItemFromPoint(Point APoint)
        {
            if (APoint.Y < HeaderManager.Height)
                return null;
            foreach (GanttItem lItem in GetRows())
            {
                Rectangle r = lItem.Bounds;
                r.Inflate(2, 2);
                if (r.Contains(APoint))
                    return lItem;
            }
            return null;
        }

        /// <summary>
        /// A press on a bar raises ItemClick, then ItemSelected, and unless that is cancelled
        /// selects the item (Ctrl adds it) and raises SelectionChanged. The left button on a task
        /// starts a drag: near the bar's right end it resizes, elsewhere it moves.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            GanttItem lItem = ItemFromPoint(e.Location);
            if (lItem == null)
            {
                if (m_SelectedItems.Count > 0)
                {
                    SelectNone();
                    if (SelectionChanged != null)
                        SelectionChanged(this);
                }
                return;
            }
            if (ItemClick != null)
                ItemClick(this, new GanttItemMouseEventArgs(lItem, e));
            GanttItemCancelEventArgs lArgs = new GanttItemCancelEventArgs(lItem);
            if (ItemSelected != null)
                ItemSelected(this, lArgs);
            if (lArgs.Cancel)
                return;
            if (!m_SelectedItems.Contains(lItem))
            {
                if ((ModifierKeys & Keys.Control) == 0)
                    m_SelectedItems.Clear();
                SelectGanttItem(lItem);
            }
            if (SelectionChanged != null)
                SelectionChanged(this);
            if (e.Button == MouseButtons.Left && lItem is TaskItem)
            {
                m_DragItem = lItem;
                m_DragStart = e.Location;
                m_DragResize = lItem.Bounds.Width > 2 * RESIZE_GRIP && e.X >= lItem.Bounds.Right - RESIZE_GRIP;
            }
        }

        /// <summary>
        /// Once the mouse has moved a few pixels the chart asks BeforeMovingItems or
        /// BeforeResizingItems; unless cancelled, the selected tasks follow the mouse in whole days.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_DragItem == null)
            {
                GanttItem lItem = ItemFromPoint(e.Location);
                Cursor = (lItem is TaskItem && e.X >= lItem.Bounds.Right - RESIZE_GRIP) ? Cursors.SizeWE : Cursors.Default;
                return;
            }
            if (!m_Dragging)
            {
                if (Math.Abs(e.X - m_DragStart.X) < DRAG_START)
                    return;
                GanttCancelEventArgs lArgs = new GanttCancelEventArgs();
                if (m_DragResize && BeforeResizingItems != null)
                    BeforeResizingItems(this, lArgs);
                else if (!m_DragResize && BeforeMovingItems != null)
                    BeforeMovingItems(this, lArgs);
                if (lArgs.Cancel)
                {
                    m_DragItem = null;
                    return;
                }
                m_Dragging = true;
                m_DragOrigins = m_SelectedItems.OfType<TaskItem>().ToDictionary(t => t, t => new[] { t.StartDate, t.EndDate });
            }
            TimeSpan lDelta = TimeSpan.FromDays(Math.Round((e.X - m_DragStart.X) * DaysPerPixel));
            SuspendItemLayout();
            foreach (KeyValuePair<TaskItem, DateTime[]> lOrigin in m_DragOrigins)
            {
                if (m_DragResize)
                    lOrigin.Key.EndDate = lOrigin.Value[1] + lDelta < lOrigin.Value[0] ? lOrigin.Value[0] : lOrigin.Value[1] + lDelta;
                else
                {
                    lOrigin.Key.StartDate = lOrigin.Value[0] + lDelta;
                    lOrigin.Key.EndDate = lOrigin.Value[1] + lDelta;
                }
            }
            ResumeItemLayout();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool lDragged = m_Dragging;
            m_DragItem = null;
            m_Dragging = false;
            if (lDragged)
            {
                AutoMoveItems();
                if (m_DragResize && ItemsResized != null)
                    ItemsResized(this, EventArgs.Empty);
                else if (!m_DragResize && ItemsMoved != null)
                    ItemsMoved(this, EventArgs.Empty);
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollOffsetY += e.Delta / 120 * RowHeight;
        }

        #endregion
    }

    public class Project
    {
        private readonly Gantt m_Gantt;

        internal Project(Gantt AGantt)
        {
            m_Gantt = AGantt;
        }

        /// <summary>
        /// The earliest task start, or the chart's start when there is no task.
        /// </summary>
        public DateTime StartDate
        {
            get { return m_Gantt.Tasks.Count > 0 ? m_Gantt.Tasks.Min(t => t.StartDate) : m_Gantt.StartDate; }
        }
    }

    public class HeaderManager
    {
        internal readonly int RowHeight = 20;

        public HeaderManager()
        {
            MonthHeader = new Header();
            WeekHeader = new Header();
        }

        public Header MonthHeader { get; private set; }
        public Header WeekHeader { get; private set; }

        /// <summary>
        /// One row for each visible header, and one day row when none is visible.
        /// </summary>
        public int Height
        {
            get { return RowHeight * Math.Max((MonthHeader.Visible ? 1 : 0) + (WeekHeader.Visible ? 1 : 0), 1); }
        }
    }

    public class Header
    {
        public Header()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }
}
