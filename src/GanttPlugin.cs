namespace GanttPlugin
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Drawing.Printing;
    using KS.Gantt;

    using RemObjects.Hydra;
    using RemObjects.Hydra.CrossPlatform;

    public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface
    {
        /// <summary>
        /// Designer-generated layout. Every control is created first, then the ISupportInitialize
        /// controls get BeginInit and the panels get SuspendLayout, so property changes do not
        /// trigger layout or recalculation one at a time. EndInit and ResumeLayout run only after
        /// all properties and handlers are set. Keep any new control inside that bracket. The money
        /// chart and money grid reuse several task-chart handlers: BeforeMovingItems,
        /// BeforeResizingItems, MouseUp, SelectedRowIndexChanged and the grid MouseUp. A change to
        /// one of those handlers therefore changes both charts. Each grid is tied to its chart
        /// through GanttControl, so a grid must not be pointed at the other chart. The print
        /// dialog, preview dialog and page setup dialog all share one PrintDocument, so settings
        /// made in one are seen by the others. The picture box fills the panel and starts hidden.
        /// Toolbars.Clear leaves the plug-in with no toolbars of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HdrVPluginGantt));
            this.GanttD = new Gantt();
            this.imList = new ImageList(this.components);
            this.GanttDG = new GanttDataGrid();
            this.tbFindText = new TextBox();
            this.panelFilterText = new Panel();
            this.panelGantt = new Panel();
            this.GanttDMoney = new Gantt();
            this.GanttDGMoney = new GanttDataGrid();
            this.panelSplitter = new Panel();
            this.labelDiagramWarning = new Label();
            this.pbGanttPicture = new PictureBox();
            this.GanttPrintDialog = new PrintDialog();
            this.printGanttDocument = new PrintDocument();
            this.GanttPrintPreviewDialog = new PrintPreviewDialog();
            this.pageGanttSetupDialog = new PageSetupDialog();
            this.HintControl = new ToolTip(this.components);
            ((ISupportInitialize)(this.GanttD)).BeginInit();
            ((ISupportInitialize)(this.GanttDG)).BeginInit();
            this.panelFilterText.SuspendLayout();
            this.panelGantt.SuspendLayout();
            ((ISupportInitialize)(this.GanttDMoney)).BeginInit();
            ((ISupportInitialize)(this.GanttDGMoney)).BeginInit();
            ((ISupportInitialize)(this.pbGanttPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // GanttD
            // 
            this.GanttD.BackColor = SystemColors.Window;
            this.GanttD.DefaultGroupLineStyle = ((BarFormatStyle)(resources.GetObject("GanttD.DefaultGroupLineStyle")));
            this.GanttD.DurationSuffix = "д";
            this.GanttD.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.GanttD.GanttItemImages = this.imList;
            this.GanttD.Granularity = Granularities.Day;
            this.GanttD.Location = new Point(250, 0);
            this.GanttD.Name = "GanttD";
            this.GanttD.PercentBarDeflate = new Size(0, 8);
            this.GanttD.ShowIcons = true;
            this.GanttD.Size = new Size(420, 110);
            this.GanttD.TabIndex = 0;
            this.GanttD.Text = "ganttChart";
            this.GanttD.WeekPrefix = "НД";
            this.GanttD.BeforeMovingItems += new Gantt.BeforeMovingItemsEventHandler(this.GanttD_BeforeMovingItems);
            this.GanttD.ItemsMoved += new EventHandler(this.GanttD_ItemsMoved);
            this.GanttD.BeforeResizingItems += new Gantt.BeforeResizingItemsEventHandler(this.GanttD_BeforeResizingItems);
            this.GanttD.ItemsResized += new EventHandler(this.GanttD_ItemsResized);
            this.GanttD.ItemClick += new Gantt.ItemClickEventHandler(this.GanttD_ItemClick);
            this.GanttD.ItemSelected += new Gantt.ItemSelectedEventHandler(this.GanttD_ItemSelected);
            this.GanttD.SelectionChanged += new Gantt.SelectionChangedEventHandler(this.GanttD_SelectionChanged);
            this.GanttD.AfterDrawItem += new Gantt.AfterDrawItemEventHandler(this.GanttD_AfterDrawItem);
            this.GanttD.Click += new EventHandler(this.GanttD_Click);
            this.GanttD.DoubleClick += new EventHandler(this.GanttD_DoubleClick);
            this.GanttD.KeyDown += new KeyEventHandler(this.GanttD_KeyDown);
            this.GanttD.MouseClick += new MouseEventHandler(this.GanttD_MouseClick);
            this.GanttD.MouseDown += new MouseEventHandler(this.GanttD_MouseDown);
            this.GanttD.MouseUp += new MouseEventHandler(this.GanttD_MouseUp);
            this.GanttD.Paint += new PaintEventHandler(this.GanttD_Paint);
            // 
            // imList
            // 
            this.imList.ColorDepth = ColorDepth.Depth24Bit;
            this.imList.ImageSize = new Size(16, 16);
            this.imList.TransparentColor = Color.Transparent;
            // 
            // GanttDG
            // 
            this.GanttDG.BackColor = SystemColors.Window;
            this.GanttDG.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.GanttDG.ForeColor = SystemColors.ControlText;
            this.GanttDG.GanttControl = this.GanttD;
            this.GanttDG.Location = new Point(0, 0);
            this.GanttDG.Name = "GanttDG";
            this.GanttDG.Size = new Size(223, 110);
            this.GanttDG.TabIndex = 0;
            this.GanttDG.Text = "ganttDG";
            this.GanttDG.BeforeEdit += new GanttDataGrid.BeforeEditEventHandler(this.GanttDG_BeforeEdit);
            this.GanttDG.UpdatingItem += new GanttDataGrid.UpdatingItemEventHandler(this.GanttDG_UpdatingItem);
            this.GanttDG.ItemUpdated += new GanttDataGrid.ItemUpdatedEventHandler(this.GanttDG_ItemUpdated);
            this.GanttDG.SelectedRowIndexChanged += new EventHandler(this.GanttDG_SelectedRowIndexChanged);
            this.GanttDG.Click += new EventHandler(this.GanttDG_Click);
            this.GanttDG.KeyDown += new KeyEventHandler(this.GanttDG_KeyDown);
            this.GanttDG.MouseMove += new MouseEventHandler(this.GanttDG_MouseMove);
            this.GanttDG.MouseUp += new MouseEventHandler(this.GanttDG_MouseUp);
            this.GanttDG.Resize += new EventHandler(this.GanttDG_Resize);
            // 
            // tbFindText
            // 
            this.tbFindText.Font = new Font("Verdana", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.tbFindText.ForeColor = SystemColors.WindowText;
            this.tbFindText.Location = new Point(0, 0);
            this.tbFindText.Name = "tbFindText";
            this.tbFindText.Size = new Size(223, 24);
            this.tbFindText.TabIndex = 1;
            this.tbFindText.Text = "Поиск";
            this.tbFindText.WordWrap = false;
            this.tbFindText.TextChanged += new EventHandler(this.tbFindText_TextChanged);
            this.tbFindText.Enter += new EventHandler(this.tbFindText_Enter);
            this.tbFindText.KeyDown += new KeyEventHandler(this.tbFindText_KeyDown);
            this.tbFindText.KeyPress += new KeyPressEventHandler(this.tbFindText_KeyPress);
            this.tbFindText.Leave += new EventHandler(this.tbFindText_Leave);
            this.tbFindText.MouseDown += new MouseEventHandler(this.tbFindText_MouseDown);
            // 
            // panelFilterText
            // 
            this.panelFilterText.Controls.Add(this.tbFindText);
            this.panelFilterText.Dock = DockStyle.Top;
            this.panelFilterText.Location = new Point(0, 0);
            this.panelFilterText.Name = "panelFilterText";
            this.panelFilterText.Size = new Size(677, 20);
            this.panelFilterText.TabIndex = 3;
            // 
            // panelGantt
            // 
            this.panelGantt.Controls.Add(this.GanttDMoney);
            this.panelGantt.Controls.Add(this.GanttDGMoney);
            this.panelGantt.Controls.Add(this.panelSplitter);
            this.panelGantt.Controls.Add(this.GanttDG);
            this.panelGantt.Controls.Add(this.GanttD);
            this.panelGantt.Controls.Add(this.pbGanttPicture);
            this.panelGantt.Dock = DockStyle.Fill;
            this.panelGantt.Location = new Point(0, 20);
            this.panelGantt.Name = "panelGantt";
            this.panelGantt.Size = new Size(677, 276);
            this.panelGantt.TabIndex = 4;
            this.panelGantt.Resize += new EventHandler(this.panelGantt_Resize);
            // 
            // GanttDMoney
            // 
            this.GanttDMoney.BackColor = SystemColors.Window;
            this.GanttDMoney.GanttItemImages = this.imList;
            this.GanttDMoney.Location = new Point(250, 126);
            this.GanttDMoney.Name = "GanttDMoney";
            this.GanttDMoney.PercentBarDeflate = new Size(0, 8);
            this.GanttDMoney.Size = new Size(417, 115);
            this.GanttDMoney.TabIndex = 3;
            this.GanttDMoney.Text = "Гант по деньгам";
            this.GanttDMoney.BeforeMovingItems += new Gantt.BeforeMovingItemsEventHandler(this.GanttD_BeforeMovingItems);
            this.GanttDMoney.ItemsMoved += new EventHandler(this.GanttDMoney_ItemsMoved);
            this.GanttDMoney.BeforeResizingItems += new Gantt.BeforeResizingItemsEventHandler(this.GanttD_BeforeResizingItems);
            this.GanttDMoney.ItemsResized += new EventHandler(this.GanttDMoney_ItemsResized);
            this.GanttDMoney.ItemClick += new Gantt.ItemClickEventHandler(this.GanttDMoney_ItemClick);
            this.GanttDMoney.ItemSelected += new Gantt.ItemSelectedEventHandler(this.GanttDMoney_ItemSelected);
            this.GanttDMoney.SelectionChanged += new Gantt.SelectionChangedEventHandler(this.GanttDMoney_SelectionChanged);
            this.GanttDMoney.DoubleClick += new EventHandler(this.GanttDMoney_DoubleClick);
            this.GanttDMoney.KeyDown += new KeyEventHandler(this.GanttDMoney_KeyDown);
            this.GanttDMoney.MouseUp += new MouseEventHandler(this.GanttD_MouseUp);
            this.GanttDMoney.Paint += new PaintEventHandler(this.GanttDMoney_Paint);
            // 
            // GanttDGMoney
            // 
            this.GanttDGMoney.BackColor = SystemColors.Window;
            this.GanttDGMoney.GanttControl = this.GanttDMoney;
            this.GanttDGMoney.Location = new Point(0, 126);
            this.GanttDGMoney.Name = "GanttDGMoney";
            this.GanttDGMoney.Size = new Size(223, 115);
            this.GanttDGMoney.TabIndex = 2;
            this.GanttDGMoney.Text = "Таблица Ганта по деньгам";
            this.GanttDGMoney.BeforeEdit += new GanttDataGrid.BeforeEditEventHandler(this.GanttDGMoney_BeforeEdit);
            this.GanttDGMoney.UpdatingItem += new GanttDataGrid.UpdatingItemEventHandler(this.GanttDGMoney_UpdatingItem);
            this.GanttDGMoney.ItemUpdated += new GanttDataGrid.ItemUpdatedEventHandler(this.GanttDGMoney_ItemUpdated);
            this.GanttDGMoney.SelectedRowIndexChanged += new EventHandler(this.GanttDG_SelectedRowIndexChanged);
            this.GanttDGMoney.KeyDown += new KeyEventHandler(this.GanttDGMoney_KeyDown);
            this.GanttDGMoney.MouseMove += new MouseEventHandler(this.GanttDGMoney_MouseMove);
            this.GanttDGMoney.MouseUp += new MouseEventHandler(this.GanttDG_MouseUp);
            // 
            // panelSplitter
            // 
            this.panelSplitter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.panelSplitter.BackgroundImageLayout = ImageLayout.Stretch;
            this.panelSplitter.Cursor = Cursors.SizeWE;
            this.panelSplitter.Location = new Point(232, 6);
            this.panelSplitter.Name = "panelSplitter";
            this.panelSplitter.Size = new Size(10, 253);
            this.panelSplitter.TabIndex = 1;
            this.panelSplitter.LocationChanged += new EventHandler(this.panelSplitter_LocationChanged);
            this.panelSplitter.SizeChanged += new EventHandler(this.panelSplitter_SizeChanged);
            this.panelSplitter.MouseDown += new MouseEventHandler(this.panelSplitter_MouseDown);
            this.panelSplitter.MouseEnter += new EventHandler(this.panelSplitter_MouseEnter);
            this.panelSplitter.MouseLeave += new EventHandler(this.panelSplitter_MouseLeave);
            this.panelSplitter.MouseMove += new MouseEventHandler(this.panelSplitter_MouseMove);
            this.panelSplitter.Resize += new EventHandler(this.panelSplitter_Resize);
            // 
            // labelDiagramWarning
            // 
            this.labelDiagramWarning.BackColor = SystemColors.Info;
            this.labelDiagramWarning.Dock = DockStyle.Top;
            this.labelDiagramWarning.ForeColor = SystemColors.InfoText;
            this.labelDiagramWarning.Location = new Point(0, 20);
            this.labelDiagramWarning.Name = "labelDiagramWarning";
            this.labelDiagramWarning.Size = new Size(677, 20);
            this.labelDiagramWarning.TabIndex = 5;
            this.labelDiagramWarning.TextAlign = ContentAlignment.MiddleLeft;
            this.labelDiagramWarning.Visible = false;
            // 
            // pbGanttPicture
            // 
            this.pbGanttPicture.Dock = DockStyle.Fill;
            this.pbGanttPicture.Location = new Point(0, 0);
            this.pbGanttPicture.Name = "pbGanttPicture";
            this.pbGanttPicture.Size = new Size(677, 276);
            this.pbGanttPicture.TabIndex = 4;
            this.pbGanttPicture.TabStop = false;
            this.pbGanttPicture.Visible = false;
            // 
            // GanttPrintDialog
            // 
            this.GanttPrintDialog.AllowSomePages = true;
            this.GanttPrintDialog.Document = this.printGanttDocument;
            this.GanttPrintDialog.UseEXDialog = true;
            // 
            // printGanttDocument
            // 
            this.printGanttDocument.DocumentName = "Диаграмма Ганта";
            this.printGanttDocument.BeginPrint += new PrintEventHandler(this.printGanttDocument_BeginPrint);
            this.printGanttDocument.EndPrint += new PrintEventHandler(this.printGanttDocument_EndPrint);
            this.printGanttDocument.PrintPage += new PrintPageEventHandler(this.printGanttDocument_PrintPage);
            // 
            // GanttPrintPreviewDialog
            // 
            this.GanttPrintPreviewDialog.AutoScrollMargin = new Size(0, 0);
            this.GanttPrintPreviewDialog.AutoScrollMinSize = new Size(0, 0);
            this.GanttPrintPreviewDialog.ClientSize = new Size(400, 300);
            this.GanttPrintPreviewDialog.Document = this.printGanttDocument;
            this.GanttPrintPreviewDialog.Enabled = true;
            this.GanttPrintPreviewDialog.Icon = ((Icon)(resources.GetObject("GanttPrintPreviewDialog.Icon")));
            this.GanttPrintPreviewDialog.Name = "GanttprintPreviewDialog";
            this.GanttPrintPreviewDialog.ShowIcon = false;
            this.GanttPrintPreviewDialog.Visible = false;
            this.GanttPrintPreviewDialog.Load += new EventHandler(this.GanttPrintPreviewDialog_Load);
            // 
            // pageGanttSetupDialog
            // 
            this.pageGanttSetupDialog.AllowPrinter = false;
            this.pageGanttSetupDialog.Document = this.printGanttDocument;
            this.pageGanttSetupDialog.EnableMetric = true;
            // 
            // HintControl
            // 
            this.HintControl.ShowAlways = true;
            // 
            // HdrVPluginGantt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelGantt);
            this.Controls.Add(this.labelDiagramWarning);
            this.Controls.Add(this.panelFilterText);
            this.Name = "HdrVPluginGantt";
            this.Size = new Size(677, 296);
            this.Toolbars.Clear();
            ((ISupportInitialize)(this.GanttD)).EndInit();
            ((ISupportInitialize)(this.GanttDG)).EndInit();
            this.panelFilterText.ResumeLayout(false);
            this.panelFilterText.PerformLayout();
            this.panelGantt.ResumeLayout(false);
            ((ISupportInitialize)(this.GanttDMoney)).EndInit();
            ((ISupportInitialize)(this.GanttDGMoney)).EndInit();
            ((ISupportInitialize)(this.pbGanttPicture)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Structure with params for restore gantt after drag-and-drop
        /// </summary>
        private struct ivcGanttRestoreParams
        {
            /// <summary>
            /// Chart width recorded before the drag, restored afterwards.
            /// </summary>
            public int DWidth;
            /// <summary>
            /// Chart height recorded before the drag.
            /// </summary>
            public int DHeight;
            /// <summary>
            /// First visible date of the chart, so the same time window can be shown again.
            /// </summary>
            public DateTime DStartDate;
            /// <summary>
            /// Last visible date of the chart, paired with DStartDate.
            /// </summary>
            public DateTime DEndDate;
            /// <summary>
            /// Grid width recorded before the drag.
            /// </summary>
            public int DGWidth;
            /// <summary>
            /// Grid height recorded before the drag.
            /// </summary>
            public int DGHeight;
            /// <summary>
            /// Horizontal scroll offset of the grid, so the same columns come back into view.
            /// </summary>
            public int DGScrollX;
            /// <summary>
            /// Vertical scroll offset of the grid, so the same rows come back into view.
            /// </summary>
            public int DGScrollY;
        }

        /// <summary>
        /// Structure with params for printed
        /// </summary>
        private struct ivcPrintParams
        {
            /// <summary>
            /// Mirrors the APrintAll argument of SetPrintParams.
            /// </summary>
            public bool PrintAll;
            /// <summary>
            /// Mirrors the APrintTable argument of SetPrintParams.
            /// </summary>
            public bool PrintTable;
            /// <summary>
            /// Mirrors the AScale argument of SetPrintParams.
            /// </summary>
            public int Scale;
            /// <summary>
            /// Start of the printed date range. SetPrintParams passes it in as a double.
            /// </summary>
            public DateTime StartDateRange;
            /// <summary>
            /// End of the printed date range, paired with StartDateRange.
            /// </summary>
            public DateTime EndDateRange;
            /// <summary>
            /// Mirrors the APages argument of SetPrintParams as text.
            /// </summary>
            public string Pages;
            /// <summary>
            /// Mirrors the AEverywhereHeaders argument of SetPrintParams.
            /// </summary>
            public bool EverywhereHeaders;
            /// <summary>
            /// Mirrors the APageIndeces argument of SetPrintParams.
            /// </summary>
            public bool PageIndeces;
            /// <summary>
            /// Mirrors the AHeader argument of SetPrintParams.
            /// </summary>
            public bool Header;
            /// <summary>
            /// SetPrintParams has no argument for this field, so its value comes from elsewhere.
            /// </summary>
            public bool PrintRange;
            /// <summary>
            /// First page of a page range. SetPrintParams has no argument for it.
            /// </summary>
            public int FromPage;
            /// <summary>
            /// Last page of a page range, paired with FromPage.
            /// </summary>
            public int ToPage;

            /// <summary>
            /// Project name text passed to SetPrintParams.
            /// </summary>
            public string ProjectNameText;
            /// <summary>
            /// Project description text passed to SetPrintParams.
            /// </summary>
            public string ProjectDescriptionText;

            /// <summary>
            /// Organization name text passed to SetPrintParams.
            /// </summary>
            public string ProjectOrganizationNameText;

            /// <summary>
            /// Mirrors the AOnePageToAll argument of SetPrintParams.
            /// </summary>
            public bool OnePageToAll;
        };
    }

    /// <remarks>
    /// Represents a comparer for sorting the TaskItem 
    /// </remarks>
    public class TaskComp : IComparer<TaskItem>
    {
        /// <summary>
        /// Selects the ordering: 0 sorts by Text, 1 sorts by visibility. Any other value falls back
        /// to sorting by Text.
        /// </summary>
        public int Condition = 0;
        /// <summary>
        /// Compare two TaskItems on specified condition
        /// </summary>
        public int Compare(TaskItem Task1, TaskItem Task2)
        {
            // Text.CompareTo uses a culture-sensitive comparison. A task whose Text is null throws
            // a NullReferenceException when it is the left operand.
            switch(this.Condition)
            {
                case 0: /* Sort by Name */
                    return Task1.Text.CompareTo(Task2.Text);
                // Visible tasks come before hidden ones. Two tasks with the same visibility
                // compare as equal, so their relative order is left to the sort algorithm and is
                // not kept by this comparer.
                case 1: /* Sort Visible tasks to up */
                    if(Task1.Visible && !Task2.Visible) return -1;
                    if(!Task1.Visible && Task2.Visible) return 1;
                    return 0;
                default:
                    return Task1.Text.CompareTo(Task2.Text);
            }
        }
    }

    /// <remarks>
    /// Represents a comparer for sorting the ResourceItem 
    /// </remarks>
    public class ResourceComp : IComparer<ResourceItem>
    {
        /// <summary>
        /// Selects the ordering: 0 sorts by Text, 1 sorts by visibility. Any other value sorts by
        /// Text in ascending order.
        /// </summary>
        public int Condition = 0;

        /// <summary>
        /// Compare two ResourceItems on specified condition
        /// </summary>
        public int Compare(ResourceItem Resource1, ResourceItem Resource2)
        {
            // Text.CompareTo uses a culture-sensitive comparison. A null Text on the item whose
            // method is called throws a NullReferenceException.
            switch(this.Condition)
            {
                case 0: /* Sort by Name */
                    return Resource1.Text.CompareTo(Resource2.Text);
                // Visible resources come before hidden ones. Ties return 0, so the order within
                // each group depends on the sort algorithm.
                case 1: /* Sort Visible tasks to up */
                    if(Resource1.Visible && !Resource2.Visible) return -1;
                    if(!Resource1.Visible && Resource2.Visible) return 1;
                    return 0;
                default:
                    // Ascending by Text, with Resource1 on the left.
                    return Resource1.Text.CompareTo(Resource2.Text);
            }
        }
    }

    /// <summary>
    /// IGanttInterface GUID = "6F3BE1DB-00B0-4629-968C-A08042D1C4E9"
    /// Interface for operations with Gantt Chart plugin
    /// </summary>
    [Guid("6F3BE1DB-00B0-4629-968C-A08042D1C4E9")]
    public interface IGanttInterface : IHYCrossPlatformInterface
    {
        /// <summary>
        /// Initialize plugin after Activate
        /// </summary>
        void Init();
        
        /// <summary>
        /// Set interface with Gantt events
        /// </summary>
        /// <param name="AInterface" type="IGanttInterfaceEvents">
        ///   <para>
        ///   Interface IGanttInterfaceEvents with Gantt events
        ///   </para>
        /// </param>
        void SetInterfaceEvents(IGanttInterfaceEvents AInterface);

        /// <summary>
        /// Clear plugin. Delete all tasks, resources
        /// </summary>
        void Clear();

        /// <summary>
        /// Do some debug functions (depricated)
        /// </summary>
        void DoTestFunc(string AParam);

        /// <summary>
        /// Add task in chart
        /// </summary>
        /// <returns>
        /// Key of task
        /// </returns>
        /// <param name="ATaskName">
        ///   <para>
        ///   Name of task
        ///   </para>
        /// </param>
        /// <param name="AStartDate">
        ///   <para>
        ///   Task start date
        ///   </para>
        /// </param>
        /// <param name="AEndDate">
        ///   <para>
        ///   Task end date
        ///   </para>
        /// </param>
        /// <param name="AKey">
        ///   <para>
        ///   Key of task. Task is been created by this key with StrToInt()
        ///   </para>
        /// </param>
        /// <param name="ARecordID">
        ///   <para>
        ///   Record ID is key for functiin DeleteItemByRecordID()
        ///   </para>
        /// </param>
        /// <param name="AParentTaskKey">
        ///   <para>
        ///   Task group key, if empty, task is created in root
        ///   </para>
        /// </param>
        string AddTask(string ATaskName, double AStartDate, double AEndDate, string AKey, string ARecordID, string AParentTaskKey);

        /// <summary>
        /// Add column to Tasks grid and Value Column
        /// </summary>
        /// <returns>
        /// Key of column
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Key of column
        ///   </para>
        /// </param>
        /// <param name="ACaption">
        ///   <para>
        ///   Column caption
        ///   </para>
        /// </param>
        /// <param name="AType">
        ///   <para>
        ///   Type of Value Column (input or select)
        ///   </para>
        /// </param>
        string AddColumn(string AKey, string ACaption, int AType);

        /// <summary>
        /// Add column to Resources grid and Value Column
        /// </summary>
        /// <returns>
        /// Key of column
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Key of column
        ///   </para>
        /// </param>
        /// <param name="ACaption">
        ///   <para>
        ///   Column caption
        ///   </para>
        /// </param>
        /// <param name="AType">
        ///   <para>
        ///   Type of Value Column (input or select)
        ///   </para>
        /// </param>
        string AddResourceColumn(string AKey, string ACaption, int AType);

        /// <summary>
        /// Add column to ResourcesMoney grid and Value Column
        /// </summary>
        /// <returns>
        /// Key of column
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Key of column
        ///   </para>
        /// </param>
        /// <param name="ACaption">
        ///   <para>
        ///   Column caption
        ///   </para>
        /// </param>
        /// <param name="AType">
        ///   <para>
        ///   Type of Value Column (input or select)
        ///   </para>
        /// </param>
        string AddResourceMoneyColumn(string AKey, string ACaption, int AType);


        /// <summary>
        /// Set columns params in ganttDataGrid
        /// </summary>
        /// <param name="AColDGType">
        ///   <para>
        ///   Type of GDGridColumn: cgdtTask, cgdtResource or ...
        ///   </para>
        /// </param>
        /// <param name="AKey">
        ///   <para>
        ///   Column key, if empty - target is a null Gannt columns
        ///   </para>
        /// </param>
        /// <param name="AAutoMinWidth">
        ///   <para>
        ///   True if column autoresize (default - false)
        ///   </para>
        /// </param>
        /// <param name="ACanEdit">
        ///   <para>
        ///   True if cells in this column could be edit (default - false)
        ///   </para>
        /// </param>
        /// <param name="AMinWidth">
        ///   <para>
        ///   Minimal width of column
        ///   </para>
        /// </param>
        /// <param name="AWidth">
        ///   <para>
        ///   Column width (default - 100)
        ///   </para>
        /// </param>
        void SetColumnParams(int AColDGType, string AKey, bool AAutoMinWidth,
          bool ACanEdit, int AMinWidth, int AWidth);

        /// <summary>
        /// Set item params
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key, if empty - target is a ganttItem
        ///   </para>
        /// </param>
        /// <param name="AText" type="String">
        ///   <para>
        ///   Params
        ///   </para>
        /// </param>
        void SetItemPropertyText(string AKey, string APropertyKey, string AText);

        /// <summary>
        /// Set item name in DataGrid
        /// </summary>
        /// <param name="AKey" type="Variant">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="AItemName" type="Variant">
        ///   <para>
        ///   Item name
        ///   </para>
        /// </param>
        void SetItemName(string AKey, string AItemName);

        /// <summary>
        /// Add Image to grid (column image with images names)
        /// </summary>
        /// <returns>
        /// Index of image in ImageList
        /// </returns>
        /// <param name="AhBitmap">
        ///   <para>
        ///   Bitmap handle
        ///   </para>
        /// </param>
        /// <param name="Transparent">
        ///   <para>
        ///   True if use transparent
        ///   </para>
        /// </param>
        int AddImage(int AhBitmap, bool Transparent);

        /// <summary>
        /// Set item with image
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="AImageIndex">
        ///   <para>
        ///   Index of image
        ///   </para>
        /// </param>
        void SetImageIndex(string AKey, int AImageIndex);

        /// <summary>
        /// Set priority
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="ATaskPriority">
        ///   <para>
        ///   Task priority value
        ///   </para>
        /// </param>
        void SetPriority(string AKey, int ATaskPriority);

        /// <summary>
        /// Get priority
        /// </summary>
        int GetPriority(string AKey);

        /// <summary>
        /// Set Task status
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="ATaskStatus">
        ///   <para>
        ///   Task Status
        ///   </para>
        /// </param>
        void SetTaskStatus(string AKey, int ATaskStatus);

        /// <summary>
        /// Get Task status
        /// </summary>
        int GetTaskStatus(string AKey);

        /// <summary>
        /// Add value to ColumnValueList
        /// </summary>
        /// <param name="AColDGType">
        ///   <para>
        ///   Type of GDGridColumn: cgdtTask, cgdtResource or ...
        ///   </para>
        /// </param>
        /// <param name="AKey">
        ///   <para>
        ///   Column key
        ///   </para>
        /// </param>
        /// <param name="AName">
        ///   <para>
        ///   Column value text
        ///   </para>
        /// </param>
        /// <param name="AObject">
        ///   <para>
        ///   Value object
        ///   </para>
        /// </param>
        void AddColumnValueListItem(int AColDGType, string AKey, string AName, string AObject);

        /// <summary>
        /// Get data string from ColumnValues
        /// </summary>
        /// <returns>
        /// String with value of property
        /// </returns>
        /// <param name="AColDGType">
        ///   <para>
        ///   Type of GDGridColumn: cgdtTask, cgdtResource or ...
        ///   </para>
        /// </param>
        /// <param name="AKey">
        ///   <para>
        ///   Column key
        ///   </para>
        /// </param>
        /// <param name="AIndex">
        ///   <para>
        ///   Value index
        ///   </para>
        /// </param>
        string GetColumnValueListDataString(int AColDGType, string AKey, int AIndex);

        /// <summary>
        /// Clear ColumnValueList
        /// </summary>
        /// <param name="AColDGType">
        ///   <para>
        ///   Type of GDGridColumn: cgdtTask, cgdtResource or ...
        ///   </para>
        /// </param>
        /// <param name="AKey">
        ///   <para>
        ///   Column key
        ///   </para>
        /// </param>
        void ClearColumnValueList(int AColDGType, string AKey);

        /// <summary>
        /// Set item styles
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="ABackColor">
        ///   <para>Back color of item in RGB format
        ///   </para>
        /// </param>
        /// <param name="ABorderColor">
        ///   <para>Border color of item in RGB format
        ///   </para>
        /// </param>
        /// <param name="ABorderWidth">
        ///   <para>
        ///     Border width of item
        ///   </para>
        /// </param>
        void SetItemStyle(string AKey, int ABackColor, int ABorderColor, int ABorderWidth);

        /// <summary>
        /// Create relation between Tasks
        /// </summary>
        /// <param name="AKeyFrom">
        ///   <para>
        ///   Task key from
        ///   </para>
        /// </param>
        /// <param name="AKeyTo">
        ///   <para>
        ///   Task key to
        ///   </para>
        /// </param>
        /// <param name="ASoft">
        ///   <para>
        ///     True if Soft (e.g. dotted line), false if hard= solid line)
        ///   </para>
        /// </param>
        /// <param name="AWay">
        ///   <para>
        ///   Way of relation: 
        ///   <para>0 tsdFinishStart</para>
        ///   <para>1 tsdFinishFinish</para>
        ///   <para>2 tsdStartStart</para>
        ///   <para>3 tsdStartFinish</para>
        ///   </para>
        /// </param>
        void CreateRelation(string AKeyFrom, string AKeyTo, bool ASoft, int AWay);

        /// <summary>
        /// Delete relation
        /// </summary>
        /// <param name="AKeyFrom">
        ///   <para>
        ///   Task key from
        ///   </para>
        /// </param>
        /// <param name="AKeyTo">
        ///   <para>
        ///   Task key to
        ///   </para>
        /// </param>
        void DeleteRelation(string AKeyFrom, string AKeyTo);

        /// <summary>
        /// Get relation type:
        /// </summary>
        /// <param name="AKeyFrom">
        ///   <para>
        ///   Task key from
        ///   </para>
        /// </param>
        /// <param name="AKeyTo">
        ///   <para>
        ///   Task key to
        ///   </para>
        /// </param>
        /// <returns>
        ///   <para>0 tsdFinishStart</para>
        ///   <para>1 tsdFinishFinish</para>
        ///   <para>2 tsdStartStart</para>
        ///   <para>3 tsdStartFinish</para>
        /// </returns>
        int GetRelationType(string AKeyFrom, string AKeyTo);

        /// <summary>
        /// Delete all task relation
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        void DeleteAllRelation(string AKey);

        /// <summary>
        /// Get View Mode
        /// </summary>
        /// <returns>
        /// Current view mode
        /// <para>
        ///    Value              Description</para>
        /// 
        ///   <para>vmWholeChart  Show all Gantt Chart</para>
        ///   <para>vmTasks       Show only Tasks</para>
        ///   <para>vmResources   Show only Resources</para>
        /// </returns>
        int GetViewMode();

        /// <summary>
        /// Set view mode:
        /// 
        ///   <para>vmWholeChart  Show all Gantt Chart</para>
        ///   <para>vmTasks       Show only Tasks</para>
        ///   <para>vmResources   Show only Resources</para>
        /// </summary>
        /// <param name="AViewMode" type="string">
        ///   <para>New view mode</para>
        /// </param>
        void SetViewMode(int AViewMode);

        /// <summary>
        /// Get resource name by key
        /// </summary>
        /// <returns>
        /// Resource name
        /// </returns>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        string GetResourceName(string AKey);

        /// <summary>
        /// Get resource name by key from Resource Money
        /// </summary>
        /// <returns>
        /// Resource name
        /// </returns>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        string GetResourceNameMoney(string AKey);

        /// <summary>
        /// Add Resource in Resources Gantt Chart
        /// </summary>
        /// <param name="AResourceName">
        ///   <para>
        ///   Resource name
        ///   </para>
        /// </param>
        /// <param name="AStartDate">
        ///   <para>
        ///   Resource start date
        ///   </para>
        /// </param>
        /// <param name="AEndDate">
        ///   <para>
        ///   Resource end date
        ///   </para>
        /// </param>
        /// <param name="AKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        void AddResource(string AResourceName, double AStartDate, double AEndDate, string AKey);

        /// <summary>
        /// Set Resource Type for Resource
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="AResourceType">
        ///   <para>
        ///   Type of Resource:
        ///   <para>0 rtDesigner </para>
        ///   <para>1 rtAnalyst </para>
        ///   <para>2 rtDeveloper </para>
        ///   <para>3 rtTester </para>
        ///   <para>4 rtQualityControl </para>
        ///   <para>5 rtNone </para>
        ///   </para>
        /// </param>
        void SetResourceType(string AResourceKey, int AResourceType);

        /// <summary>
        /// Set Type for Resource in Resources Money list
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="AResourceType">
        ///   <para>
        ///   Type of Resource:
        ///   <para>0 rtDesigner </para>
        ///   <para>1 rtAnalyst </para>
        ///   <para>2 rtDeveloper </para>
        ///   <para>3 rtTester </para>
        ///   <para>4 rtQualityControl </para>
        ///   <para>5 rtNone </para>
        ///   </para>
        /// </param>
        void SetResourceTypeMoney(string AResourceKey, int AResourceType);

        /// <summary>
        /// Get Resources count
        /// </summary>
        /// <returns>
        /// Count of resources
        /// </returns>
        int GetResourceCount();

        /// <summary>
        /// Get Resources Money count
        /// </summary>
        /// <returns>
        /// Count of resources
        /// </returns>
        int GetResourceMoneyCount();

        /// <summary>
        /// Add skill to resource
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ADescription">
        ///   <para>
        ///   Skill description
        ///   </para>
        /// </param>
        /// <param name="AProductivity">
        ///   <para>
        ///   Productivity
        ///   </para>
        /// </param>
        /// <param name="AText">
        ///   <para>
        ///   Skill name
        ///   </para>
        /// </param>
        void AddSkill(string AResourceKey, string ADescription, double AProductivity, string AText);

        /// <summary>
        /// Assign task to resource
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ATaskKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        /// <param name="AUnit">
        ///   <para>
        ///   How many hours will be work this resource with this task
        ///   </para>
        /// </param>
        void AssignTask(string AResourceKey, string ATaskKey, double AUnit);

        /// <summary>
        /// Assign task to resource Money
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ATaskKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        /// <param name="AUnit">
        ///   <para>
        ///   How much will be spend this resource for this task
        ///   </para>
        /// </param>
        void AssignTaskMoney(string AResourceKey, string ATaskKey, double AUnit);

        /// <summary>
        /// Set Type for Task
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        /// <param name="ATaskType" type="int">
        ///   <para>
        ///   Task type:
        ///   <para>0 ttFixedDuration</para>
        ///   <para>1 ttAdaptableElastic</para>
        ///   <para>2 ttAdaptableRigid</para>
        ///   <para>3 ttGroup</para>
        ///   <para>4 ttMilestone</para>
        ///   <para>5 ttWhatClient</para>
        ///   <para>6 ttWhatManager</para>
        ///   <para>7 ttTermsAgreemet</para>
        ///   <para>8 ttAcqInterface</para>
        ///   <para>9 ttDevelopment</para>
        ///   <para>10 ttMonitoring</para>
        ///   <para>11 ttTesting</para>
        ///   <para>12 ttDataMigration</para>
        ///   <para>13 ttEducation</para>
        ///   <para>14 ttUserDocumentation</para>
        ///   <para>15 ttPrelim_OpActivities</para>
        ///   <para>16 ttPilot_OpActivities</para>
        ///   <para>17 ttImplement_OpActivities</para>
        ///   <para>18 ttFinish_OpActivities</para>
        ///   <para> 19 ttClient</para>
        ///   <para>20 ttUserGroup</para>
        ///   <para>21 ttExpert</para>
        ///   <para>22 ttProtocol</para>
        ///   <para>23 ttCommission</para>
        ///   <para>24 ttProduction</para>
        ///   <para>25 ttSpecialistTask</para>
        ///   </para>
        /// </param>
        void SetTaskType(string AKey, int ATaskType);

        /// <summary>
        /// Set text into finder
        /// </summary>
        /// <param name="AText" type="String">
        ///   <para>
        ///   Text to find
        ///   </para>
        /// </param>
        void SetFindText(string AText);

        /// <summary>
        /// Get text from finder
        /// </summary>
        /// <returns>
        /// Text in finder
        /// </returns>
        string GetFindText();

        /// <summary>
        /// Get count of tasks in gantt chart
        /// </summary>
        /// <returns>
        /// Count of tasks
        /// </returns>
        int GetTasksCount();

        /// <summary>
        /// Show only those tasks, which name contains find text (if empty - show all tasks)
        /// </summary>
        /// <returns>
        /// Count of Task's that contain AText value
        /// </returns>
        /// <param name="AText">
        ///   <para>
        ///   Find text in Task Name
        ///   </para>
        /// </param>
        string FindByText(string AText);

        /// <summary>
        /// Set focus on item
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        void SetItemFocus(string AKey);

        /// <summary>
        /// Set focus on resource
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        void SetResourceFocus(string AKey);

        /// <summary>
        /// Begin update for Gantt (for set params in classes)
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// End update for Gantt (for set params in classes)
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Get string property which is not column value property
        /// </summary>
        /// <returns>
        /// String with value of property
        /// </returns>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        string GetItemPropertyText(string AKey, string APropertyKey);

        /// <summary>
        /// Get string task property by task index in tasks list
        /// </summary>
        /// <returns>
        /// String with value of property
        /// </returns>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        string GetTaskPropertyTextByIndex(int AIndex, string APropertyKey);

        /// <summary>
        /// Get property which is date
        /// </summary>
        /// <returns>
        /// Date value in TDateTime format
        /// </returns>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        double GetItemPropertyDateTime(string AKey, string APropertyKey);

        /// <summary>
        /// Get task property date by task index in tasks list
        /// </summary>
        /// <returns>
        /// Date value in TDateTime format
        /// </returns>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        double GetTaskPropertyDateTimeByIndex(int AIndex, string APropertyKey);

        /// <summary>
        /// Get resource params
        /// </summary>
        /// <returns>
        /// Value of property
        /// </returns>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        string GetResourcePropertyText(string AKey, string APropertyKey);

        /// <summary>
        /// Get resource money params
        /// </summary>
        /// <returns>
        /// Value of property
        /// </returns>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        string GetResourcePropertyTextMoney(string AKey, string APropertyKey);

        /// <summary>
        /// Set resource property text
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        /// <param name="AText" type="String">
        ///   <para>
        ///   New property value
        ///   </para>
        /// </param>
        void SetResourcePropertyText(string AKey, string APropertyKey, string AText);

        /// <summary>
        /// Set resource money property text
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        /// <param name="AText" type="String">
        ///   <para>
        ///   New property value
        ///   </para>
        /// </param>
        void SetResourcePropertyTextMoney(string AKey, string APropertyKey, string AText);

        /// <summary>
        /// Set ItemProperty DateTime
        /// </summary>
        /// <param name="AKey" type="String">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="String">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        /// <param name="ADate" type="double">
        ///   <para>
        ///   New property value
        ///   </para>
        /// </param>
        void SetItemPropertyDateTime(string AKey, string APropertyKey, double ADate);

        /// <summary>
        /// Set font on item
        /// </summary>
        /// <param name="AKey" type="string">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="AFontName" type="string">
        ///   <para>
        ///   Font name
        ///   </para>
        /// </param>
        /// <param name="AFontStyle" type="int"></param>
        /// <param name="AFontSize" type="int">
        ///   <para>
        ///   Font size value
        ///   </para>
        /// </param>
        void SetItemFont(string AKey, string AFontName, int AFontStyle, int AFontSize);
        
        /// <summary>
        /// Set boolean property for item
        /// </summary>
        /// <param name="AKey" type="string">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="string">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        /// <param name="AValue">
        ///   <para>
        ///   New property value
        ///   </para>
        /// </param>
        void SetItemPropertyBoolean(string AKey, string APropertyKey, bool AValue);

        /// <summary>
        /// Get boolean item property
        /// </summary>
        /// <param name="AKey" type="string">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="string">
        ///   <para>
        ///   Property key
        ///   </para>
        /// </param>
        bool GetItemPropertyBoolean(string AKey, string APropertyKey);

        /// <summary>
        /// Get count of selected items
        /// </summary>
        int GetCountSelected();

        /// <summary>
        /// Get get selected key by index
        /// </summary>
        /// <param name="AItemIndex" type="int"></param>
        string GetSelectedItemByIndex(int AItemIndex);

        /// <summary>
        /// Sort tasks
        /// </summary>
        /// <param name="ACondition" type="int"></param>
        void SortTasksBy(int ACondition);

        /// <summary>
        /// Sort resources
        /// </summary>
        /// <param name="ACondition" type="int"></param>
        void SortResourcesBy(int ACondition);

        /// <summary>
        /// Get task key by index in tasks list in chart
        /// </summary>
        /// <returns>
        /// Task key
        /// </returns>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index
        ///   </para>
        /// </param>
        string GetTaskByIndex(int AIndex);

        /// <summary>
        /// Get resource key by index in resources list in chart
        /// </summary>
        /// <returns>
        /// Resource key
        /// </returns>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index
        ///   </para>
        /// </param>
        string GetResourceByIndex(int AIndex);

        /// <summary>
        /// Get resource money key by index in resources money list in chart
        /// </summary>
        /// <returns>
        /// Resource key
        /// </returns>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index
        ///   </para>
        /// </param>
        string GetResourceMoneyByIndex(int AIndex);

        /// <summary>
        /// Get Calendar count
        /// </summary>
        int GetCalendarCount();

        /// <summary>
        /// Get Calendar name by index
        /// </summary>
        /// <param name="AIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        string GetCalendarName(int AIndex);

        /// <summary>
        /// Add Calendar to list
        /// </summary>
        /// <param name="AName">
        ///   <para>
        ///   Calendar name
        ///   </para>
        /// </param>
        /// <param name="ADescription">
        ///   <para>
        ///   Calendar description
        ///   </para>
        /// </param>
        int AddCalendar(string AName, string ADescription);

        /// <summary>
        /// Find Calendar by name in list
        /// </summary>
        /// <returns>
        /// Calendar index, if not found = -1
        /// </returns>
        /// <param name="ACalendarText">
        ///   <para>
        ///   Calendar name
        ///   </para>
        /// </param>
        int FindCalendarByName(string ACalendarText);

        /// <summary>
        /// Is working day in Calendar
        /// </summary>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index in list
        ///   </para>
        /// </param>
        /// <param name="ADayOfWeek">
        ///   <para>
        ///   DayOfWeek value from 0 to 6
        ///   </para>
        /// </param>
        bool IsWorkDayInCalendar(int ACalIndex, int ADayOfWeek);

        /// <summary>
        /// Set working day or not in Calendar by day of week
        /// </summary>
        /// <returns>
        /// True if OK
        /// </returns>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        /// <param name="ADayOfWeek">
        ///   <para>
        ///   Day of week (0-6)
        ///   </para>
        /// </param>
        /// <param name="AIs">
        ///   <para>
        ///   True, if this day is working day, false, if this day is weekend
        ///   </para>
        /// </param>
        bool SetWorkDayInCalendar(int ACalIndex, int ADayOfWeek, bool AIs);

        /// <summary>
        /// Get count of list of Working Hours
        /// </summary>
        /// <returns>
        /// Count of working hours list
        /// </returns>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        /// <param name="ADayOfWeek">
        ///   <para>
        ///   Day of week (0-6)
        ///   </para>
        /// </param>
        int GetWorkingHourListCount(int ACalIndex, int ADayOfWeek);

        /// <summary>
        /// Get Working hours by index
        /// </summary>
        /// <returns>
        /// True if OK
        /// </returns>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        /// <param name="ADayOfWeek">
        ///   <para>
        ///   Day of week (0-6)
        ///   </para>
        /// </param>
        /// <param name="AHourItem">
        ///   <para>
        ///   Defines hour's item index
        ///   </para>
        /// </param>
        /// <param name="AStartHour">
        ///   <para>
        ///   Start working hour 
        ///   </para>
        /// </param>
        /// <param name="AEndHour">
        ///   <para>
        ///   End working hour
        ///   </para>
        /// </param>
        bool GetWorkingHourInDayOfCalendar(int ACalIndex, int ADayOfWeek,
          int AHourItem, out double AStartHour, out double AEndHour);

        /// <summary>
        /// Set new working hour in clendar's day of week list
        /// </summary>
        /// <returns>
        /// True if OK
        /// </returns>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        /// <param name="ADayOfWeek">
        ///   <para>
        ///   Day of week (0-6)
        ///   </para>
        /// </param>
        /// <param name="AHourItem">
        ///   <para>
        ///   Defines hour's item index in hour's list
        ///   </para>
        /// </param>
        /// <param name="AStartHour">
        ///   <para>
        ///   Start working hour 
        ///   </para>
        /// </param>
        /// <param name="AEndHour">
        ///   <para>
        ///   End working hour
        ///   </para>
        /// </param>
        bool SetWorkingHourInDayOfCalendar(int ACalIndex, int ADayOfWeek,
          int AHourItem, double AStartHour, double AEndHour);

        /// <summary>
        /// Get calendar name of task
        /// </summary>
        /// <param name="ATaskKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        string GetTaskCalendar(string ATaskKey);

        /// <summary>
        /// Set calendar to task
        /// </summary>
        /// <param name="ATaskKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        void SetTaskCalendar(string ATaskKey, int ACalIndex);

        /// <summary>
        /// Set Calendar name in task calendar column value
        /// </summary>
        /// <param name="ATaskKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        /// <param name="ACalendarName">
        ///   <para>
        ///   Calendar name
        ///   </para>
        /// </param>
        void SetTaskCalendarColumnValue(string ATaskKey, string ACalendarName);

        /// <summary>
        /// Set Calendar name in resources calendar column value
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ACalendarName">
        ///   <para>
        ///   Calendar name
        ///   </para>
        /// </param>
        void SetResourceCalendarColumnValue(string AResourceKey, string ACalendarName);

        /// <summary>
        /// Set Calendar name in resources money calendar column value
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ACalendarName">
        ///   <para>
        ///   Calendar name
        ///   </para>
        /// </param>
        void SetResourceCalendarColumnValueMoney(string AResourceKey, string ACalendarName);

        /// <summary>
        /// Get Resource calendar name
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        string GetResourceCalendar(string AResourceKey);

        /// <summary>
        /// Get Resource calendar name from Resource Money list
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        string GetResourceCalendarMoney(string AResourceKey);

        /// <summary>
        /// Set Resource calendar
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        void SetResourceCalendar(string AResourceKey, int ACalIndex);

        /// <summary>
        /// Set Resource calendar from Resource Money
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        void SetResourceCalendarMoney(string AResourceKey, int ACalIndex);

        /// <summary>
        /// Set image to Splitter button
        /// </summary>
        /// <param name="AhBitmap">
        ///   <para>
        ///   Bitmap handle
        ///   </para>
        /// </param>
        /// <param name="Transparent">
        ///   <para>
        ///   True if transparent
        ///   </para>
        /// </param>
        void SetSplitterImage(int AhBitmap, bool Transparent);

        /// <summary>
        /// Add Resource to Money in Resources Gantt Chart
        /// </summary>
        /// <param name="AResourceName" type="string"></param>
        /// <param name="AStartDate" type="double"></param>
        /// <param name="AEndDate" type="double"></param>
        /// <param name="AKey" type="string"></param>
        void AddResourceMoney(string AResourceName, double AStartDate, double AEndDate, string AKey);

        /// <summary>
        /// Get count of assigned task to resource
        /// </summary>
        /// <param name="AResourceKey" type="string"></param>
        int GetAssignedTaskCount(string AResourceKey);

        /// <summary>
        /// Get count of assigned task to resource Money
        /// </summary>
        /// <param name="AResourceKey" type="string"></param>
        int GetAssignedTaskCountMoney(string AResourceKey);

        /// <summary>
        /// Set Resource cost per hour (for Resources)
        /// </summary>
        /// <param name="AResourceKey" type="string"></param>
        /// <param name="ACostPerHour" type="double"></param>
        void SetResourceCostPerHour(string AResourceKey, double ACostPerHour);

        /// <summary>
        /// Set Resource cost per hour (for Resources Money)
        /// </summary>
        /// <param name="AResourceKey" type="string"></param>
        /// <param name="ACostPerHour" type="double"></param>
        void SetResourceCostPerHourMoney(string AResourceKey, double ACostPerHour);

        /// <summary>
        /// Get cost of project
        /// </summary>
        /// <param name="AResourceKey" type="string"></param>
        double GetCostProject(string AResourceKey);

        /// <summary>
        /// Get cost of project by money costs
        /// </summary>
        /// <param name="AResourceKey" type="string"></param>
        double GetCostProjectMoney(string AResourceKey);

        /// <summary>
        /// Delete Calendare from list
        /// </summary>
        /// <param name="ACalIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        void DeleteCalendar(int ACalIndex);

        /// <summary>
        /// Get selected Resource key in List of Gantt Chart
        /// </summary>
        string GetSelectedResource();

        /// <summary>
        /// Get selected Resource key in List of Gantt Resource Money
        /// </summary>
        string GetSelectedResourceMoney();

        /// <summary>
        /// Delete resource money
        /// </summary>
        /// <param name="AKey" type="string"></param>
        void DeleteResourceMoney(string AKey);

        /// <summary>
        /// Set finder gray text
        /// </summary>
        /// <param name="AGrayText">
        ///   <para>
        ///   Text in gray line Find line control
        ///   </para>
        /// </param>
        void SetGrayTextFinder(string AGrayText);

        /// <summary>
        /// Select item row in DataGrid by index
        /// </summary>
        /// <param name="ARowIndex" type="int"></param>
        void SelectItemDGRow(int ARowIndex);

        /// <summary>
        /// Get Selected Row Index
        /// </summary>
        /// <returns>
        /// Index of selected row
        /// </returns>
        int GetSelectedRowIndex();

        /// <summary>
        /// Get key of Selected Task in Ganntt DataGrid or Gantt Chart
        /// </summary>
        /// <returns>
        /// Key of selected task
        /// </returns>
        string GetSelectedItemInDG();

        /// <summary>
        /// Repaint Gantt Chart
        /// </summary>
        void RepaintGantt();

        /// <summary>
        /// Print Gantt Chart
        /// </summary>
        void PrintGantt();

        /// <summary>
        /// Shows Print Preview in Gantt Chart
        /// </summary>
        void PrintGanttPreview();

        /// <summary>
        /// Set Print Params
        /// </summary>
        void SetPrintParams(bool APrintAll, bool APrintTable, int AScale,
          double AStartDateRange, double AEndDateRange, string APages,
          bool AEverywhereHeaders, bool APageIndeces, bool AHeader,
          string AProjectNameText, string AProjectDescriptionText,
          string AProjectOrganizationNameText, bool AOnePageToAll);

        /// <summary>
        /// Get AssignedTask by index for ResourceMoney
        /// </summary>
        /// <returns>
        /// Task key
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index in assigned tasks list
        ///   </para>
        /// </param>
        string GetAssignedTaskByIndexMoney(string AKey, int AIndex, out double AUnit);

        /// <summary>
        /// Get percent of done for task
        /// </summary>
        /// <returns>
        /// Percent done in double value (from 0 to 100)
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        double GetTaskPercentDone(string AKey);

        /// <summary>
        /// Set percent of task done
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        /// <param name="ANewPercent">
        ///   <para>
        ///   New double value of done percent (from 0 to 100)
        ///   </para>
        /// </param>
        void SetTaskPercentDone(string AKey, double ANewPercent);

        /// <summary>
        /// Refresh all data in Gantt Chart (all view)
        /// </summary>
        void RefreshAll();

        /// <summary>
        /// Is focused Finder
        /// </summary>
        bool IsFindTextFocused();

        /// <summary>
        /// Set Finder focus
        /// </summary>
        void SetFindTextFocus();

        /// <summary>
        /// Show setup page settings dialog
        /// </summary>
        void ShowSetupPageSettings();

        /// <summary>
        /// Get low and high date visible in Gantt Chart
        /// </summary>
        void GetGanttDateRange(out double AStartDate, out double AEndDate);

        /// <summary>
        /// Shows selected Gannt Chart column
        /// </summary>
        string GetSelectedColumn();

        /// <summary>
        /// Get ValueListData in column value object
        /// </summary>
        /// <returns>
        /// String with list of key, text splitted by #
        /// </returns>
        /// <param name="AColumnKey">
        ///   <para>
        ///   Column key
        ///   </para>
        /// </param>
        /// <param name="AColumnValueText">
        ///   <para>Column value text (in cell)
        ///   </para>
        /// </param>
        string GetColumnListDataString(string AColumnKey, string AColumnValueText);

        /// <summary>
        /// Clear Assigned Tasks list in Resource Money
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        void ClearAssignedTasksMoney(string AKey);

        /// <summary>
        /// Get seelcted Item type in DG
        /// </summary>
        /// <returns>
        /// 0 for Task, 1 for Resource, 2 for Resource Money
        /// </returns>
        int GetSelectedItemTypeInDG();

        /// <summary>
        /// Refresh resource
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        void RefreshResource(string AKey);

        /// <summary>
        /// Set interval value
        /// </summary>
        /// <param name="AInterval">
        ///   <para>New seted interval value
        ///   </para>
        /// </param>
        void SetTimeInterval(int AInterval);

        /// <summary>
        /// Get relation tasks count by task key (only task for)
        /// </summary>
        /// <param name="ATaskToKey">
        ///   <para>
        ///   Task key of task to
        ///   </para>
        /// </param>
        int GetRelationTaskCount(string ATaskToKey);

        /// <summary>
        /// Get relation params by task keys (by indexes)
        /// </summary>
        /// <returns>
        /// True if OK, else false
        /// </returns>
        /// <param name="ATaskToKey" type="string">
        ///   <para>
        ///   Task key to
        ///   </para>
        /// </param>
        /// <param name="AIndex" type="int">
        ///   <para>Relation index
        ///   </para>
        /// </param>
        /// <param name="ATaskFrom" type="string">
        ///   <para>Task key from
        ///   </para>
        /// </param>
        /// <param name="ARelationType" type="int">
        ///   <para>Relation key
        ///   </para>
        ///  <para>
        ///    Value          Description</para>
        /// 
        ///   <para>0 tsdFinishStart</para>
        ///   <para>1 tsdFinishFinish</para>
        ///   <para>2 tsdStartStart</para>
        /// 
        ///   <para>3 tsdStartFinish</para>
        /// </param>
        /// <param name="ASoft" type="Variant">
        ///   <para>How type of relation</para>
        ///   <para>0 rHard</para>
        ///   <para>1 rSoft</para>
        /// </param>
        bool GetRelationTaskParamsByIndex(string ATaskToKey, int AIndex,
              out string ATaskFrom, out int ARelationType, out bool ASoft);

        /// <summary>
        /// Add calendar exception
        /// </summary>
        /// <param name="ACalendarIndex">
        ///   <para>
        ///   Calendar index in Calendars list
        ///   </para>
        /// </param>
        /// <param name="ADate">
        ///   <para>
        ///   Date for set exception
        ///   </para>
        /// </param>
        /// <param name="AWorkingDay">
        ///   <para>
        ///   If True then not weekend in normal weekend time
        ///   </para>
        /// </param>
        void AddCalendarException(int ACalendarIndex, double ADate, bool AWorkingDay);

        /// <summary>
        /// Clear calendar exceptions list
        /// </summary>
        /// <param name="ACelandarIndex">
        ///   <para>
        ///   Calendar index
        ///   </para>
        /// </param>
        void ClearCalendarExceptions(int ACelandarIndex);

        /// <summary>
        /// Get count of task for resource
        /// </summary>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        int GetResourceTaskCount(string AResourceKey);

        /// <summary>
        /// Get resource task by index
        /// </summary>
        /// <returns>
        /// Task key
        /// </returns>
        /// <param name="AResourceKey">
        ///   <para>
        ///   Resource key
        ///   </para>
        /// </param>
        /// <param name="AIndex">
        ///   <para>
        ///   Task index in resource tasks list
        ///   </para>
        /// </param>
        string GetResourceTaskByIndex(string AResourceKey, int AIndex);

        /// <summary>
        /// Set color for deadline items without percent done
        /// </summary>
        /// <param name="ABackColor">
        ///   <para>
        ///   Color in integer type
        ///   </para>
        /// </param>
        void SetDeadlinedColor(int ABackColor);

        /// <summary>
        /// Is item exists (Task or Resource or Resource Money)
        /// </summary>
        /// <returns>
        /// TRUE if item (key) exists
        /// </returns>
        /// <param name="AItemKey">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        bool IsItemExists(string AItemKey);

        /// <summary>
        /// Delete item(s) by ID
        /// </summary>
        /// <param name="ARecordID">
        ///   <para>
        ///   RecordID
        ///   </para>
        /// </param>
        void DeleteItemByRecordID(string ARecordID);

        /// <summary>
        /// Delete item by key
        /// </summary>
        /// <param name="AKey">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        void DeleteItem(string AKey);

        /// <summary>
        /// Get TaskItem(AKey param) parent key
        /// </summary>
        /// <returns>
        /// Parent key
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        string GetItemParentKey(string AKey);

        /// <summary>
        /// Get TaskItem(AKey param) previous task key
        /// </summary>
        /// <returns>
        /// Previous task key
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        string GetTaskPrev(string AKey);

        /// <summary>
        /// Get TaskItem(AKey param) next task key
        /// </summary>
        /// <returns>
        /// Next task key
        /// </returns>
        /// <param name="AKey">
        ///   <para>
        ///   Task key
        ///   </para>
        /// </param>
        string GetTaskNext(string AKey);

        /// <summary>
        /// Set ColumnItem Visible value
        /// </summary>
        /// <param name="AColumnKey" type="string"></param>
        /// <param name="AVisible" type="bool"></param>
        void SetColumnVisible(string AColumnKey, bool AVisible);

        /// <summary>
        /// Get ColumnItem Visible value
        /// </summary>
        /// <param name="AColumnKey" type="string"></param>
        bool GetColumnVisible(string AColumnKey);

        /// <summary>
        /// Set text and visibility otn diagram warning panel
        /// </summary>
        /// <param name="AText" type="string">Warning Message</param>
        /// <param name="AVisible" type="bool">Visible</param>
        void SetDiagramWarningMessage(string AText, bool AVisible);
    }


    /// <summary>
    /// IGanttInterfaceEvents GUID = "F24F4437-EA23-42FA-BF5B-012C3EC7A026"
    /// Interface for event operations of plugin
    /// </summary>
    [Guid("F24F4437-EA23-42FA-BF5B-012C3EC7A026")]
    public interface IGanttInterfaceEvents : IHYCrossPlatformInterface
    {
        /// <summary>
        /// Debug functional for Delphi
        /// </summary>
        int OnDebugAction(string AParam);

        /// <summary>
        /// Event on DataGrid Mouse Up
        /// </summary>
        /// <param name="AX" type="int">
        ///   <para>
        ///   X
        ///   </para>
        /// </param>
        /// <param name="AY" type="int">
        ///   <para>
        ///   y
        ///   </para>
        /// </param>
        /// <param name="AButton" type="int">
        ///   <para>
        ///   Mouse button
        ///   </para>
        /// </param>
        /// <param name="AHeader" type="bool">
        ///   <para>
        ///   Column or Header clicking
        ///   </para>
        /// </param>
        void OnDataGridMouseUp(int AX, int AY, int AButton, bool AHeader);

        /// <summary>
        /// Event on Chart Mouse Up
        /// </summary>
        /// <param name="AX" type="int">
        ///   <para>
        ///   X
        ///   </para>
        /// </param>
        /// <param name="AY" type="int">
        ///   <para>
        ///   Y
        ///   </para>
        /// </param>
        /// <param name="AButton" type="int">
        ///   <para>
        ///   Mouse button
        ///   </para>
        /// </param>
        void OnDiagramMouseUp(int AX, int AY, int AButton);

        /// <summary>
        /// Event on text in finder changed
        /// </summary>
        /// <param name="AText" type="string">
        ///   <para>
        ///   Text in finder
        ///   </para>
        /// </param>
        void OnFilterTextChanged(string AText);

        /// <summary>
        /// Event on item updated
        /// </summary>
        /// <param name="AKey" type="string">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="AItemType" type="int">
        ///   <para>
        ///   Type of item
        ///   </para>
        /// </param>
        /// <param name="AColumnKey" type="string">
        ///   <para>
        ///   Column key for updated
        ///   </para>
        /// </param>
        void OnItemUpdated(string AKey, int AItemType, string AColumnKey);

        /// <summary>
        /// Event on item updating
        /// </summary>
        /// <returns>
        /// True if can updating
        /// </returns>
        /// <param name="AKey" type="string">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="AItemType" type="int">
        ///   <para>
        ///   Type of item
        ///   </para>
        /// </param>
        /// <param name="AColumnKey" type="string">
        ///   <para>
        ///   Column key for updating
        ///   </para>
        /// </param>
        /// <param name="ANewValue" type="string">
        ///   <para>
        ///   New value of item
        ///   </para>
        /// </param>
        bool OnItemUpdating(string AKey, int AItemType, string AColumnKey, string ANewValue);

        /// <summary>
        /// Event on item must be updated
        /// </summary>
        /// <returns>
        /// True if can updating
        /// </returns>
        /// <param name="AKey" type="string">
        ///   <para>
        ///   Item key
        ///   </para>
        /// </param>
        /// <param name="AItemType" type="int">
        ///   <para>
        ///   Type of item
        ///   </para>
        /// </param>
        /// <param name="APropertyKey" type="string">
        ///   <para>
        ///   Propery key for updating
        ///   </para>
        /// </param>
        bool OnCanEditItem(string AKey, int AItemType, string APropertyKey);

        /// <summary>
        /// User is going to move item in gantt chart
        /// </summary>
        /// <returns>
        /// True if can move items
        /// </returns>
        bool OnCanMovingItems();

        /// <summary>
        /// User is going to resize item in gantt chart
        /// </summary>
        /// <returns>
        /// True if can resize
        /// </returns>
        bool OnCanResizingItems();

        /// <summary>
        /// On selected row index changed
        /// </summary>
        void OnSelectedRowIndexChanged();

        /// <summary>
        /// On print in preview. Only for auto print after preview.
        /// </summary>
        /// <param name="ACancel" type="bool">
        ///   <para>
        ///   Set true for cancel printing
        ///   </para>
        /// </param>
        void OnPrintInPreview(bool ACancel);

        /// <summary>
        /// On DateTimeInterval changed
        /// </summary>
        /// <param name="AInterval">
        ///   <para>
        ///   New value
        ///   </para>
        /// </param>
        void OnDateTimeIntervalChanged(int AInterval);

        /// <summary>
        /// On popup menu for Gantt item (on diagram)
        /// </summary>
        /// <param name="AMoney" type="bool">
        ///   <para>
        ///   True if resources
        ///   </para>
        /// </param>
        /// <param name="ATaskKey" type="string">
        ///   <para>
        ///   Task key, which is item selected
        ///   </para>
        /// </param>
        void OnPopupMenuGanntItem(bool AMoney, string ATaskKey);

        /// <summary>
        /// On task selected in DataGrid
        /// </summary>
        /// <param name="ATaskKey" type="string">
        ///   <para>
        ///   Task selected
        ///   </para>
        /// </param>
        void OnDiagramTaskSelected(string ATaskKey);

        /// <summary>
        /// On Diagram selection changed
        /// </summary>
        void OnDiagramSelectionChanged();

        /// <summary>
        /// On some items mouse edited (Chart)
        /// </summary>
        void OnSomeItemsMouseEdited();
        /// <summary>
        /// On Chart Mouse down event (Chart)
        /// </summary>
        /// <param name="AX" type="int"></param>
        /// <param name="AY" type="int"></param>
        void OnDiagramMouseDown(int AX, int AY);
    }
}
