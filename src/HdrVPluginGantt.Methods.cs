/*
 * Keeps two parallel Gantt charts in step: a main chart (GanttD with grid GanttDG) and a money
 * chart (GanttDMoney with grid GanttDGMoney). The public methods called by the host apply each
 * task, column and property change to both charts. Items are found by the string stored in their
 * "ind" property through a linear search, so every key the host passes must first have been given
 * to AddTask. Adding a subtask under a plain task turns that task into a group. Grid edits copy
 * the edited value onto the money chart and are passed on to the host, but only after
 * SetInterfaceEvents has supplied a callback sink.
 */
using System;
using System.Collections.Generic;
using RemObjects.Hydra;
using KS.Gantt;
using KS.Gantt.Calendars;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Printing;
using RemObjects.Hydra.CrossPlatform;

namespace GanttPlugin
{
    [VisualPlugin]
    [Plugin]
    public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface, IHYCrossPlatformInterface
    {
        /// <summary>
        /// Exact caption that GetChildsGroup looks for among the children of a task's self group,
        /// compared ordinally.
        /// </summary>
        private const string STR_GROUPOFCHILDS = "Дочерние задачи";

        private BarFormatStyle m_DeadlinedStyle;
        /// <summary>
        /// Host callback sink; it stays null until SetInterfaceEvents is called, and every handler
        /// that calls it checks for null first.
        /// </summary>
        private IGanttInterfaceEvents m_InterfaceEvents;
        private TaskComp m_tc;
        private ResourceComp m_rc;
        private bool m_panelSplitterMove;
        private bool m_textFilterEnabled;
        private string m_EditColumn;
        private bool m_FirstPrint;
        private bool m_PrintInPreview;
        private bool m_PreviewOpened;
        private int m_CurrentPrintPage;
        private int m_CurrentPrintRangePage;
        private int m_XNextDGPage;
        private int m_YNextDGPage;
        /// <summary>
        /// Parameter holders whose nested types belong to this class.
        /// </summary>
        private HdrVPluginGantt.ivcPrintParams m_PrintParams;
        private HdrVPluginGantt.ivcGanttRestoreParams m_GanttRestoreParams;
        private int m_PrintedAreaHeight;
        private int m_PrintedAreaWidth;
        private bool m_DGPrinting;
        private int m_PageIndecesSize;
        private int m_TotalHeight;
        private bool m_OnePage;
        private int m_AllPrintedDGArea;
        /// <summary>
        /// Row and column of the grid cell whose hint was last shown; -1 means none yet.
        /// </summary>
        private int mLastHintShowedGridRow;
        private int mLastHintShowedGridColumn;
        /// <summary>
        /// All four start and end stamps begin at the construction time.
        /// </summary>
        private DateTime mLastStartDT;
        private DateTime mLastEndDT;
        private DateTime mLastStartDTMoney;
        private DateTime mLastEndDTMoney;
        /// <summary>
        /// Main chart pair; the host's reads (GetItemPropertyText and the like) query this chart
        /// only.
        /// </summary>
        private Gantt GanttD;
        private GanttDataGrid GanttDG;
        private TextBox tbFindText;
        private Panel panelFilterText;
        private Panel panelGantt;
        private Panel panelSplitter;
        private Label labelDiagramWarning;
        private ImageList imList;
        /// <summary>
        /// Money chart pair; hidden at construction and kept filled in parallel by AddTask and the
        /// property setters.
        /// </summary>
        private Gantt GanttDMoney;
        private GanttDataGrid GanttDGMoney;
        private PrintDocument printGanttDocument;
        private PageSetupDialog pageGanttSetupDialog;
        private PictureBox pbGanttPicture;
        private PrintDialog GanttPrintDialog;
        private PrintPreviewDialog GanttPrintPreviewDialog;
        private ToolTip HintControl;
        /// <summary>
        /// Designer container field, set to null here.
        /// </summary>
        private IContainer components = null;

        public HdrVPluginGantt()
        {
            // The steps below dereference control fields, so they depend on InitializeComponent
            // having created those controls first.
            InitializeComponent();
            m_InterfaceEvents = null;
            m_tc = new TaskComp();
            // Both comparers start with Condition 0.
            m_tc.Condition = 0;
            m_rc = new ResourceComp();
            m_rc.Condition = 0;
            m_panelSplitterMove = false;
            pbGanttPicture.Visible = false;
            imList.Images.Clear();
            // Only the main pair is visible at start; the money pair is filled but kept hidden.
            GanttDMoney.Visible = false;
            GanttDGMoney.Visible = false;
            GanttD.Visible = true;
            GanttDG.Visible = true;
            // Puts the gray prompt text into the search box.
            SetGrayTextFinder("Поиск");
            mLastHintShowedGridRow = -1;
            mLastHintShowedGridColumn = -1;
            mLastStartDT = DateTime.Now;
            mLastEndDT = DateTime.Now;
            mLastStartDTMoney = DateTime.Now;
            mLastEndDTMoney = DateTime.Now;
            // Both pairs get the same default setup so that their rows and columns line up.
            SetGanttDefaults(GanttD, GanttDG);
            SetGanttDefaults(GanttDMoney, GanttDGMoney);
            // A fresh default style object; it is never assigned anywhere else in this file.
            m_DeadlinedStyle = new BarFormatStyle();
        }

        public void Clear()
        {
            // Both charts are cleared together so that a key never resolves in one chart but not
            // the other.
            GanttD.ClearData();
            GanttDMoney.ClearData();
        }
        
        /// <summary>
        /// Установка рабочих дней недели
        /// </summary>
        public void Init()
        {
            // Each chart has its own calendar list, so the default calendar is set up on both.
            InitDefaultCalendar(GanttD);
            InitDefaultCalendar(GanttDMoney);
        }

        private void InitDefaultCalendar(Gantt AGanttD)
        {
            // Every DayOfWeek value is passed once, seven calls in all, and only the first
            // calendar in the list is changed.
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Friday);
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Monday);
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Saturday);
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Sunday);
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Thursday);
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Tuesday);
            SetDefaultWorkDay(AGanttD.CalendarList[0], DayOfWeek.Wednesday);
        }

        private void SetDefaultWorkDay(Calendar ACal, DayOfWeek ADay)
        {
            // Existing hours are cleared first so that calling Init again replaces the 0-24 range
            // instead of adding a second copy.
            ACal.WorkingDays.ClearWorkingHours(ADay);
            ACal.SetWorkingDay(ADay, true);
            // With every day running from 0 to 24, no part of the week is left out as non-working
            // time.
            ACal.AddWorkingHour(ADay, new WorkingHour(0, 24)); //Определяется только продолжительность
        }

        public void SetInterfaceEvents(IGanttInterfaceEvents AInterfaceEvents)
        {
            // Passing null turns callbacks off again, since every caller checks the field for
            // null.
            m_InterfaceEvents = AInterfaceEvents;
        }

        private void ganttDataGrid1_Click(object sender, EventArgs e)
        {
            // Sends only the text form of the event arguments to the host, and only once a sink is
            // set.
            if (m_InterfaceEvents != null)
                m_InterfaceEvents.OnDebugAction(e.ToString());
        }

        /// <summary>
        /// Тестовая функция
        /// </summary>
        /// <param name="AParam"></param>
        public void DoTestFunc(string AParam)
        {
        }

        /// <summary>
        /// Интерфейс не имеет доступа (пока) к объектам задач, поэтому получаем их по ключам
        /// </summary>
        /// <param name="AItemID">Искомый ключ</param>
        /// <returns>Ссылка на объект задачи</returns>
        public GanttItem GetItemByID(Gantt AGanttD, string AItemID)
        {
            // A null or empty key returns null at once without scanning.
            if (AItemID != null && AItemID != "")
            {
                // Tasks are scanned before groups, so if a task and a group share a key, the task
                // is returned; a repeated key is not rejected, and the earliest match hides the
                // rest.
                for (int i = 0; i < AGanttD.Tasks.Count; i++)
                    if (AGanttD.Tasks[i].GetProperty("ind") != null && AGanttD.Tasks[i].GetProperty("ind").ToString().Equals(AItemID, StringComparison.Ordinal))
                        return AGanttD.Tasks[i];

                // Only reached when no task matched; groups include those made by
                // ConvertTaskToGroup, which keep the converted task's key.
                for (int i = 0; i < AGanttD.Groups.Count; i++)
                    if (AGanttD.Groups[i].GetProperty("ind") != null && AGanttD.Groups[i].GetProperty("ind").ToString().Equals(AItemID, StringComparison.Ordinal))
                        return AGanttD.Groups[i];
            }

            return null;
        }

        public GroupItem GetSelfGroup(TaskItem ATask)
        {
            // A self group is recognised only by its caption being exactly equal to the task's
            // text; a parent with any other caption, or no parent, yields null.
            if (ATask.ParentItem != null && ATask.ParentItem.Text.Equals(ATask.Text, StringComparison.Ordinal))
                return ATask.ParentItem;
            else return null; //Тогда не подгруппа
        }

        public GroupItem GetChildsGroup(TaskItem ATask)
        {
            // The child group is looked for only inside the self group; a task without one gives
            // null.
            GroupItem FSG = GetSelfGroup(ATask);
            if (FSG != null)
                for (int i = 0; i < FSG.ChildCount; i++)
                    if (FSG.ChildItems[i].Text.Equals(STR_GROUPOFCHILDS, StringComparison.Ordinal))
                        return (GroupItem)FSG.ChildItems[i];
            return null; //Тогда не подгруппа
        }

        public bool HasSelfGroup(TaskItem Task)
        {
            // Same caption test as GetSelfGroup, but a null task returns false instead of being
            // dereferenced.
            if (Task != null)
                if (Task.ParentItem != null && Task.ParentItem.Text.Equals(Task.Text, StringComparison.Ordinal))
                    return true;
            return false;
        }


        private GroupItem ConvertTaskToGroup(Gantt AGanttD, TaskItem ATask)
        {
            // The new group takes the task's caption.
            GroupItem FG = AGanttD.AddGroup(ATask.Text);
            // The whole property bag is copied through its XML form, so "ind" and "recordid" move
            // to the group and GetItemByID finds the group under the same key.
            FG.SetPropertiesXML(ATask.GetPropertiesXML());
            // The task has to leave Tasks, because GetItemByID scans tasks before groups and would
            // otherwise keep returning the old task for that key.
            AGanttD.Tasks.Remove(ATask);
            return FG;
        }

        /// <summary>
        /// Создание встроенного объекта Задача
        /// </summary>
        /// <param name="ATaskName">Имя задачи</param>
        /// <param name="AStartDate">Дата и время начала</param>
        /// <param name="AEndDate">Дата и время окончания</param>
        /// <param name="AKey">Поле указателя на строку документа</param>
        /// <returns></returns>
        public string AddTaskG(Gantt AGanttD, GanttDataGrid AGanttDG, string ATaskName, double AStartDate, double AEndDate, string AKey, string ARecordID, string AParentTaskKey)
        {
            // A null, empty or unknown parent key leaves FParent null, and the task stays at top
            // level.
            GanttItem FParent = GetItemByID(AGanttD, AParentTaskKey); //Ожидаем, что вышел запрос на создание подзадачи
            TaskItem FT = new TaskItem();

            // OLE Automation dates: the whole part counts days and the fraction is the time of
            // day, so a value ending in .75 means 18:00 on that day.
            DateTime FStDate = DateTime.FromOADate(AStartDate);
            DateTime FEndDate = DateTime.FromOADate(AEndDate);

            FT.Text = ATaskName;
            FT.StartDate = FStDate;
            FT.EndDate = FEndDate;
            // The planned finish is stored twice with the same value; GetActualItemEndDateTime
            // reads "PlanedFinish".
            FT.SetProperty("PlanedFinish", FEndDate);
            FT.SetProperty("PlanedFinishTime", FEndDate);
            // "ind" is the lookup key for GetItemByID and "recordid" the host's record id; both
            // are stored exactly as given.
            FT.SetProperty("ind", AKey);
            FT.SetProperty("recordid", ARecordID);
            
            FT.EndDateRule = DateRules.StartDateFlexible;
            FT.StartDateRule = DateRules.StartDateFlexible;
            
            // The task is added at top level first and only then attached to a parent group.
            // AutoMoveItems repositions items inside the SuspendItemLayout/ResumeItemLayout pair, so
            // the layout is redrawn once.
            AGanttD.AddTask(FT);
            if (FParent != null)
            {
                // A parent that is already a group simply takes the new task as a child.
                if (FParent is GroupItem)
                {
                    GroupItem parentGroup = FParent as GroupItem;
                    AGanttD.SuspendItemLayout();
                    parentGroup.AddChild(FT);
                    AGanttD.AutoMoveItems();
                    AGanttD.ResumeItemLayout();
                }
                else
                {
                    // A plain task parent is first turned into a group with the same key, and the
                    // new task is attached to that group.
                    AGanttD.SuspendItemLayout();
                    GroupItem FGG = ConvertTaskToGroup(AGanttD, FParent as TaskItem);
                    FGG.AddChild(FT);
                    AGanttD.AutoMoveItems();
                    AGanttD.ResumeItemLayout();
                }
            }

            // The caller's key comes back unchanged; no new id is generated.
            return AKey;
        }

        public string AddTask(string ATaskName, double AStartDate, double AEndDate, string AKey, string ARecordID, string AParentTaskKey)
        {
            //Для обоих диаграмм, нужно синхронизировать, т.к. на денежной диаграмме отображается информация в строке, а на фин. диаграмме, 
            //добавляются сводные строки и в зависимости от признака, отображение которых чередуется
            AddTaskG(GanttDMoney, GanttDGMoney, ATaskName, AStartDate, AEndDate, AKey, ARecordID, AParentTaskKey);
            // Both charts get the same key, so every later lookup by key finds matching items in
            // the two charts.
            return AddTaskG(GanttD, GanttDG, ATaskName, AStartDate, AEndDate, AKey, ARecordID, AParentTaskKey); //Добавляем в объект Финансовой диаграммы
        }

        private string AddColumnG(GanttDataGrid AGanttDG, string AKey, string ACaption, int AType)
        {
            GanttDataColumn FC;
            // If Add returns null, "" is returned and no edit settings are applied.
            FC = AGanttDG.TaskColumns.Add(AKey, ACaption);
            if (FC == null)
                return "";

            // Type codes 1 to 7 choose the editor; any other code gives EditType None.
            switch (AType)
            {
                case 1: //Даты, стоимостей нет
                    FC.EditType = GanttEditTypes.DateTimePicker;
                    // Shown as a short date and edited in the yyyy.MM.dd pattern.
                    FC.DisplayFormatString = "d";
                    FC.EditFormatString = "yyyy.MM.dd";
                    break;
                case 2: //Время
                    FC.EditType = GanttEditTypes.TimePicker;
                    FC.DisplayFormatString = "t";
                    FC.EditFormatString = "HH:mm";
                    break;
                case 3: //Булево
                    FC.EditType = GanttEditTypes.CheckBox;
                    break;
                case 4: //Текст с окошком
                    FC.EditType = GanttEditTypes.TextBoxWithPopup;
                    break;
                case 5: //Комбобокс
                    FC.EditType = GanttEditTypes.ComboBox;
                    break;
                case 6: //Длительность
                    FC.EditType = GanttEditTypes.TimeSpanPicker;
                    // Durations are shown with the "h" format string.
                    FC.DisplayFormatString = "h";
                    break;
                case 7: //просто текст
                    FC.EditType = GanttEditTypes.TextBox;
                    break;

                default:
                    FC.EditType = GanttEditTypes.None;
                    break;
            }

            // Values show on task, group and milestone rows but not on resource rows.
            FC.ShowValueForTaskItem = true;
            FC.ShowValueForGroupItem = true;
            FC.ShowValueForMilestone = true;
            FC.ShowValueForResourceItem = false;

            return AKey;
        }

        /// <summary>
        /// Вывод пользовательского столбца для отображения и редактирования информации
        /// </summary>
        /// <param name="AKey">Ключ</param>
        /// <param name="ACaption">Заголовок</param>
        /// <param name="AType">Тип</param>
        /// <returns></returns>
        public string AddColumn(string AKey, string ACaption, int AType)
        {
            // Task columns go to both grids with the same key, so SetItemPropertyText values show
            // in either view.
            AddColumnG(GanttDGMoney, AKey, ACaption, AType);
            return AddColumnG(GanttDG, AKey, ACaption, AType);
        }

        /// <summary>
        /// Вывод пользовательского столбца для отображения и редактирования информации
        /// </summary>
        /// <param name="AKey">Ключ</param>
        /// <param name="ACaption">Заголовок</param>
        /// <param name="AType">Тип</param>
        /// <returns></returns>
        public string AddResourceColumnG(GanttDataGrid AGanttDG, string AKey, string ACaption, int AType)
        {
            GanttDataColumn FC;
            FC = AGanttDG.ResourceColumns.Add(AKey, ACaption);
            if (FC == null)
                return "";

            switch (AType)
            {
                // Unlike task columns, codes 1 and 2 here both display full date and time, and no
                // edit format is set.
                case 1: //Даты, стоимостей нет
                    FC.EditType = GanttEditTypes.DateTimePicker;
                    FC.DisplayFormatString = "yyyy.MM.dd HH:mm";
                    break;
                case 2: //Время
                    FC.EditType = GanttEditTypes.TimePicker;
                    FC.DisplayFormatString = "yyyy.MM.dd HH:mm";
                    break;
                case 3: //Булево
                    FC.EditType = GanttEditTypes.CheckBox;
                    break;
                case 4: //Текст с окошком
                    FC.EditType = GanttEditTypes.TextBoxWithPopup;
                    break;
                case 5: //Комбобокс
                    FC.EditType = GanttEditTypes.ComboBox;
                    break;
                case 6: //Длительность
                    FC.EditType = GanttEditTypes.TimeSpanPicker;
                    FC.DisplayFormatString = "h";
                    break;
                case 7: //просто текст
                    FC.EditType = GanttEditTypes.TextBox;
                    break;

                default:
                    FC.EditType = GanttEditTypes.None;
                    break;
            }

            FC.ShowValueForTaskItem = true;
            FC.ShowValueForGroupItem = true;
            FC.ShowValueForMilestone = true;
            // Unlike AddColumnG, values are also shown on resource rows.
            FC.ShowValueForResourceItem = true;

            return AKey;
        }

        public string AddResourceColumn(string AKey, string ACaption, int AType)
        {
            // Resource columns go to one grid per call, so the two charts can end up with
            // different resource columns.
            return AddResourceColumnG(GanttDG, AKey, ACaption, AType); 
        }

        public string AddResourceMoneyColumn(string AKey, string ACaption, int AType)
        {
            return AddResourceColumnG(GanttDGMoney, AKey, ACaption, AType);
        }

        /// <summary>
        /// Процедура установки свойства или свойств (в момент установки/создания столбца)
        /// </summary>
        /// <param name="AColDGType">Вид столбца: 0 - задачи, 1 - ресурсы, 2 - ресурсы денежной диаграммы</param>
        /// <param name="AKey">Ключ столбца</param>
        /// <param name="AAutoMinWidth">Автоширина столбца</param>
        /// <param name="ACanEdit">Разрешено ли редактирование столбца</param>
        /// <param name="AMinWidth">Минимальная ширина</param>
        /// <param name="AWidth">Ширина столбца</param>
        public void SetColumnParams(int AColDGType, string AKey, bool AAutoMinWidth, bool ACanEdit, int AMinWidth, int AWidth)
        {
            GanttDataColumn FC;
            // Code 0 only changes the main grid's task column; the money grid's column with the
            // same key keeps its own settings.
            switch (AColDGType)
            {
                case 0: 
                    FC = GanttDG.TaskColumns.ColumnByKey(AKey);
                    break;
                case 1:
                    FC = GanttDG.ResourceColumns.ColumnByKey(AKey);
                    break;
                case 2:
                    FC = GanttDGMoney.ResourceColumns.ColumnByKey(AKey);
                    break;
                // Any other code changes nothing.
                default:
                    return;
            }

            // An unknown key leaves FC null and is silently ignored.
            if (FC != null)
            {
                FC.AutoMinWidth = AAutoMinWidth;
                FC.CanEdit = ACanEdit;
                FC.MinWidth = AMinWidth;
                FC.Width = AWidth;
            }
        }

        /// <summary>
        /// Определение типа объекта диаграммы для передачи в интерфейс
        /// </summary>
        /// <param name="AItem">Объект диаграммы</param>
        /// <returns>0 - задача, 1 - группа, 2 - веха, -1 - прочее</returns>
        private int GetGanttItemType(GanttItem AItem)
        {
            // Item types are turned into the integer codes the host expects; any type not listed
            // becomes -1.
            switch (AItem.ItemType)
            {
                case GanttItemType.Task: 
                    return 0;
                case GanttItemType.Group:
                    return 1;
                case GanttItemType.Milestone:
                    return 2;
                default:
                    return -1;
            }
        }

        private void SynchronizeMoneyDiagram(string AKey, int AItemType, string AColumnKey)
        {
            GanttItem GTask = null;
            GanttItem GTaskM = null;
            // Nothing is copied unless both the item key and the column key are non-empty.
            if (AKey != null && AColumnKey != null)
                if (AKey != "" && AColumnKey != "")
                    if (GetViewMode() == 1) //В денежном представлении не нужно синхронизироваться
                    {
                        // Both lookups assume the key exists in both charts, as AddTask puts it
                        // there.
                        GTask = GetItemByID(GanttD, AKey);
                        GTaskM = GetItemByID(GanttDMoney, AKey);

                        //Устанавливаем источник значения, с какой колонки его брать, остальное синхронизируется внутренними функциями библиотеки гантов
                        if (AColumnKey.Equals("Text", StringComparison.Ordinal))
                            GTaskM.Text = GTask.Text;
                        else
                            if ((AColumnKey.Equals("StartDate", StringComparison.Ordinal)) || (AColumnKey.Equals("StartTime", StringComparison.Ordinal)))
                                GTaskM.StartDate = GTask.StartDate;
                            else
                                if ((AColumnKey.Equals("EndDate", StringComparison.Ordinal)) || (AColumnKey.Equals("EndTime", StringComparison.Ordinal)))
                                    GTaskM.EndDate = GTask.EndDate;
                                else
                                    GTaskM.SetProperty(AColumnKey, GTask.GetProperty(AColumnKey));
                    }
        }

        private void GanttDG_ItemUpdated(object sender, GanttItemEventArgs e)
        {
            // With no sink set, the handler does nothing at all, so the money chart is not
            // synchronised either.
            if (m_InterfaceEvents != null)
                if (e.Item != null)
                {
                    //Синхронизируем расчеты денежной диаграммы с данными финансовой диаграммы
                    if (e.Item.GetProperty("ind") != null) //Только для объектов планирования
                    {
                        // Synchronising comes before the host call, so a host that reads back
                        // during OnItemUpdated already sees the money chart updated.
                        SynchronizeMoneyDiagram(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn);

                        m_InterfaceEvents.OnItemUpdated(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn);
                    }
                }
        }


        public void SetItemPropertyText(string AKey, string APropertyKey, string AText)
        {
            GanttItem FGItem = GetItemByID(GanttD, AKey);
            GanttItem FGItemM = GetItemByID(GanttDMoney, AKey);

            // Nothing changes unless the key is found in both charts.
            if (FGItem != null && APropertyKey != null && FGItemM != null)
            {
                if (APropertyKey.Equals("Text", StringComparison.Ordinal))
                {
                    // A null text becomes an empty caption.
                    if (AText == null)
                        FGItem.Text = ""; //Библиотека сама синхронизирует
                    else
                        FGItem.Text = AText;

                    // The money item's caption is copied from the main item so that both end up
                    // identical.
                    FGItemM.Text = FGItem.Text;
                }
                else
                    if (APropertyKey.Equals("PercentDone", StringComparison.Ordinal))
                    {
                        // PercentDone is only handled when both items are tasks; for groups the
                        // call does nothing.
                        if (FGItem is TaskItem && FGItemM is TaskItem)
                        {
                            TaskItem TI = FGItem as TaskItem;
                            TaskItem TIM = FGItemM as TaskItem;
                            if (AText == null)
                            {
                                TI.PercentDone = 0;
                                TI.SetProperty(APropertyKey, "");
                                TIM.SetProperty(APropertyKey, "");
                            }
                            else
                            {
                                TI.PercentDone = Convert.ToDouble(AText) / 100; //Библиотека сама синхронизирует
                                // The raw text is also kept as a property on both items.
                                TI.SetProperty(APropertyKey, AText);
                                TIM.SetProperty(APropertyKey, AText);
                            }
                            // The money task copies the main task's fraction, so both read the
                            // same value, 0 after a null.
                            TIM.PercentDone = TI.PercentDone;
                        }
                    }
                    else
                    {
                        // Any other key is stored as a string on both items; null becomes "".
                        if (AText == null)
                        {
                            FGItem.SetProperty(APropertyKey, "");
                            FGItemM.SetProperty(APropertyKey, "");
                        }
                        else
                        {
                            FGItem.SetProperty(APropertyKey, AText);
                            FGItemM.SetProperty(APropertyKey, AText);
                        }
                    }
            }
        }

        public void SetItemPropertyBoolean(string AKey, string APropertyKey, bool AValue)
        {
            GanttItem FGItem = GetItemByID(GanttD, AKey);
            GanttItem FGItemM = GetItemByID(GanttDMoney, AKey);

            // Stored as a boxed bool, which is what GetItemPropertyBoolean expects when it reads
            // the value back.
            if (FGItem != null && APropertyKey != null && FGItemM != null)
            {
                FGItem.SetProperty(APropertyKey, AValue);
                FGItemM.SetProperty(APropertyKey, AValue);
            }
        }

        /// <summary>
        /// Getting percent of group
        /// </summary>
        /// <param name="AGroup">group item</param>
        /// <returns>percent</returns>
        private double GetGroupPercentDone(GroupItem AGroup)
        {
            // Each direct child has equal weight, and nested groups add their own average. Tasks
            // at 0.5 and 1.0 plus a subgroup of 0.2 and 0.4 (average 0.3) give (0.5 + 1.0 + 0.3) /
            // 3 = 0.6.
            double FTotal = 0;
            foreach (GanttItem FChild in AGroup.ChildItems)
            {
                // Children that are neither TaskItem nor GroupItem add 0 but still count in
                // ChildCount.
                if (FChild is TaskItem)
                {
                    FTotal += (FChild as TaskItem).PercentDone;
                }
                else if (FChild is GroupItem)
                {
                    FTotal += GetGroupPercentDone(FChild as GroupItem);
                }
            }

            // An empty group returns 0 instead of dividing by zero.
            if (AGroup.ChildCount > 0)
                FTotal /= AGroup.ChildCount;

            return FTotal;
        }

        public string GetItemPropertyText(string AKey, string APropertyKey)
        {
            // Reads come from the main chart only.
            GanttItem FGItem = GetItemByID(GanttD, AKey);

            if (FGItem != null && APropertyKey != null)
            {
                if (APropertyKey.Equals("Text", StringComparison.Ordinal))
                {
                    return FGItem.Text;
                }
                else if (APropertyKey.Equals("PercentDone", StringComparison.Ordinal))
                {
                    // Task fractions are scaled back to 0 to 100, so 0.5 becomes "50"; for groups
                    // the value is computed from the children, not stored.
                    if (FGItem is TaskItem)
                        return ((FGItem as TaskItem).PercentDone * 100).ToString();
                    else
                        return (GetGroupPercentDone(FGItem as GroupItem) * 100).ToString();
                }
                else
                {
                    // A missing property gives "".
                    if (FGItem.GetProperty(APropertyKey) != null)
                        return FGItem.GetProperty(APropertyKey).ToString();
                }
            }
            return "";
        }

        public bool GetItemPropertyBoolean(string AKey, string APropertyKey)
        {
            GanttItem FGItem = GetItemByID(GanttD, AKey);
            if (FGItem != null && APropertyKey != null)
            {
                if (FGItem.GetProperty(APropertyKey) != null)
                {
                    // The stored value must be a boxed bool, as SetItemPropertyBoolean writes it;
                    // text values from SetItemPropertyText cannot be unboxed this way.
                    if ((bool)FGItem.GetProperty(APropertyKey)) return true;
                }
            }

            // A missing key or property gives false.
            return false; //Значение по умолчанию. Свойство не определено, но и ничего не случится, если будет так считать и не было указано
        }

        public string GetResourcePropertyTextG(Gantt AGanttD, string AKey, string APropertyKey)
        {
            ResourceItem RI = GetResourceByID(AGanttD, AKey);
            if (RI != null && APropertyKey != null)
            {
                // "Text" returns the resource caption; any other key returns the property's text,
                // or "" if it is absent.
                if (APropertyKey.Equals("Text", StringComparison.Ordinal))
                {
                    return RI.Text;
                }
                else
                {
                    if (RI.GetProperty(APropertyKey) != null)
                        return RI.GetProperty(APropertyKey).ToString();
                }
            }
            return "";
        }

        public string GetResourcePropertyText(string AKey, string APropertyKey)
        {
            // This overload reads the main chart's resources, and the next one reads the money
            // chart's.
            return GetResourcePropertyTextG(GanttD, AKey, APropertyKey);
        }

        public string GetResourcePropertyTextMoney(string AKey, string APropertyKey)
        {
            return GetResourcePropertyTextG(GanttDMoney, AKey, APropertyKey);
        }

        /// <summary>
        /// Получение текстового значения свойства задачи по ее индексу
        /// </summary>
        /// <param name="AIndex">Индекс задачи</param>
        /// <param name="APropertyKey">Ключ свойства</param>
        /// <returns>Текстовое значение</returns>
        public string GetTaskPropertyTextByIndex(int AIndex, string APropertyKey)
        {
            // The index is into the main chart's Tasks list only; groups cannot be reached this
            // way, and an index out of range gives "".
            if (AIndex >= 0 && AIndex < GanttD.Tasks.Count && APropertyKey != null)
            {
                // Tasks turned into groups are removed from this list, so the indexes after them
                // move down by one.
                TaskItem FGItem = GanttD.Tasks[AIndex];
                if (FGItem != null)
                {
                    if (APropertyKey.Equals("Text", StringComparison.Ordinal))
                    {
                        return FGItem.Text;
                    }
                    else
                    if (APropertyKey.Equals("PercentDone", StringComparison.Ordinal))
                    {
                        // Scaled from the stored fraction to 0 to 100, as GetItemPropertyText does
                        // for tasks.
                        return (FGItem.PercentDone * 100).ToString();
                    }
                    else 
                    {
                        if (FGItem.GetProperty(APropertyKey) != null)
                            return FGItem.GetProperty(APropertyKey).ToString();
                     }
                }
            }
            return "";
        }


        private DateTime GetActualItemEndDateTime(GanttItem AItem)
        {
            double FPlFinish = 0;
            double FFactFinish = 0;
            double FM;
            // Both properties must hold DateTime values for these casts; an absent one counts as
            // OADate 0.
            if (AItem.GetProperty("PlanedFinish") != null)
                FPlFinish = ((DateTime)AItem.GetProperty("PlanedFinish")).ToOADate();
            if (AItem.GetProperty("FactEndTime") != null)
                FFactFinish = ((DateTime)AItem.GetProperty("FactEndTime")).ToOADate();

            // The later finish wins: planned 100.5 and fact 101.25 give 101.25.
            FM = Math.Max(FPlFinish, FFactFinish);
            // When neither finish is set, the current time is returned; a real finish at OADate 0
            // is treated the same as an absent one.
            if (FM == 0)
                FM = DateTime.Now.ToOADate();

            return DateTime.FromOADate(FM);
        }
    }
}
