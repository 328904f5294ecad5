/*
 * Lets a host program drive two parallel Gantt charts through integer, string and OLE Automation
 * date arguments: a schedule chart (GanttD with its grid GanttDG) and a cost chart (GanttDMoney
 * with its grid GanttDGMoney). Items are found by key in each chart through GetItemByID. Most item
 * setters act only when the key resolves in both charts, and they write the same value to both,
 * while the getters read the schedule chart alone. Priorities, statuses, relation kinds and view
 * modes cross the boundary as small integer codes, each mapped in both directions by a matching
 * pair of methods. Relation creation first removes any link between the two tasks and then stores
 * the new dependency on the target task. View switching toggles which chart pair is visible.
 */
#region

using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using KS.Gantt;
using RemObjects.Hydra;

using Timer = System.Windows.Forms.Timer;

#endregion

namespace GanttPlugin
{
    /// <summary>
    /// Основной класс плагина
    /// </summary>
    public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface
    {
        /// <summary>
        /// Converts the OLE Automation double once; its fractional part carries the time of day, so
        /// 0.5 past a whole day is 12:00. Nothing is written unless the key resolves in both
        /// charts. APropertyKey must not be null, because its Equals call would throw.
        /// </summary>
        public void SetItemPropertyDateTime(string AKey, string APropertyKey, double ADate)
        {
            var Task = GetItemByID( GanttD, AKey);
            var Money = GetItemByID(GanttDMoney, AKey);
            var date = DateTime.FromOADate(ADate);
            if ((Task != null) && (Money != null))
            {
                // The key comparisons use string.Equals, so they are ordinal and case-sensitive;
                // "startdate" falls through to the custom-property branch.
                if (APropertyKey.Equals("StartDate"))
                {
                    Task.StartDate = date;
                    Money.StartDate = date;
                }
                else
                if (APropertyKey.Equals("EndDate"))
                {
                    // The end keys store the value as both PlanedFinish and PlanedFinishTime, and
                    // EndDate is not set directly but recomputed by GetActualItemEndDateTime.
                    Task.SetProperty("PlanedFinish", date);
                    Money.SetProperty("PlanedFinish", date);
                    Task.SetProperty("PlanedFinishTime", date);
                    Money.SetProperty("PlanedFinishTime", date);
                    Task.EndDate = GetActualItemEndDateTime(Task);
                    // The cost item's EndDate is computed from the schedule item Task, so after
                    // this call both items carry the end date derived from the schedule item's
                    // properties.
                    Money.EndDate = GetActualItemEndDateTime(Task);
                }
                else
                if (APropertyKey.Equals("StartTime"))
                {
                    Task.StartDate = date;
                    Money.StartDate = date;
                }
                else
                if (APropertyKey.Equals("EndTime"))
                {
                    Task.SetProperty("PlanedFinish", date);
                    Money.SetProperty("PlanedFinish", date);
                    Task.SetProperty("PlanedFinishTime", date);
                    Money.SetProperty("PlanedFinishTime", date);
                    Task.EndDate = GetActualItemEndDateTime(Task);
                    Money.EndDate = GetActualItemEndDateTime(Task);
                }
                else
                if ( APropertyKey.Equals("PlanedFinish") )
                {
                    Task.SetProperty("PlanedFinish", date);
                    Money.SetProperty("PlanedFinish", date);
                    Task.SetProperty("PlanedFinishTime", date);
                    Money.SetProperty("PlanedFinishTime", date);
                    Task.EndDate = GetActualItemEndDateTime(Task);
                    Money.EndDate = GetActualItemEndDateTime(Task);
                }
                else
                if (APropertyKey.Equals("FactEndTime"))
                {
                    // The actual-end keys are stored under their own name on both items, and
                    // EndDate is then recomputed in the same way as for the planned-finish keys.
                    Task.SetProperty(APropertyKey, date);
                    Money.SetProperty(APropertyKey, date);
                    Task.EndDate = GetActualItemEndDateTime(Task);
                    Money.EndDate = GetActualItemEndDateTime(Task);
                }
                else
                if (APropertyKey.Equals("FactEndDate"))
                {
                    Task.SetProperty(APropertyKey, date);
                    Money.SetProperty(APropertyKey, date);
                    Task.EndDate = GetActualItemEndDateTime(Task);
                    Money.EndDate = GetActualItemEndDateTime(Task);
                }
                else
                {
                    // Any other key becomes a custom DateTime property on both items, and it can
                    // be read back through GetItemPropertyDateTime.
                    Task.SetProperty(APropertyKey, date);
                    Money.SetProperty(APropertyKey, date);
                }
            }
        }

        /// <summary>
        /// Reads from the schedule chart only. StartTime and EndTime return the same values as
        /// StartDate and EndDate, because one double holds both the date and the time.
        /// </summary>
        public double GetItemPropertyDateTime(string AKey, string APropertyKey)
        {
            var Task = GetItemByID( GanttD, AKey);
            if (Task != null)
            {
                if (APropertyKey.Equals("StartDate"))
                    return Task.StartDate.ToOADate();
                else
                if (APropertyKey.Equals("EndDate"))
                    return Task.EndDate.ToOADate();
                else
                if (APropertyKey.Equals("StartTime"))
                    return Task.StartDate.ToOADate();
                else
                if (APropertyKey.Equals("EndTime"))
                    return Task.EndDate.ToOADate();
                else
                if (Task.GetProperty(APropertyKey) != null)
                {
                    // The stored value is unboxed as DateTime, so a custom property holding
                    // another type throws InvalidCastException here.
                    return ((DateTime)Task.GetProperty(APropertyKey)).ToOADate();
                }
            }
            // 0 is returned for a missing item or property. As an OLE date it is itself a valid
            // instant, so callers cannot tell it apart from a stored date at that point.
            return 0;
        }

        /// <summary>
        /// Like GetItemPropertyDateTime, but it reads by position in GanttD.Tasks and has no
        /// StartTime or EndTime aliases. An index outside 0..Count-1 returns 0 rather than
        /// throwing.
        /// </summary>
        public double GetTaskPropertyDateTimeByIndex(int AIndex, string APropertyKey)
        {
            if ((AIndex >= 0) && (AIndex < GanttD.Tasks.Count))
            {
                var Task = GanttD.Tasks[AIndex];
                if (Task != null)
                {
                    if (APropertyKey.Equals("StartDate"))
                        return Task.StartDate.ToOADate();
                    else
                    if (APropertyKey.Equals("EndDate"))
                        return Task.EndDate.ToOADate();
                    else
                    if (Task.GetProperty(APropertyKey) != null)
                    {
                        return ((DateTime)Task.GetProperty(APropertyKey)).ToOADate();
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Works on whichever chart is passed in. Both "Text" and "Resource" set the displayed
        /// name, a null AText is stored as "", and a null property key or an unknown resource key
        /// does nothing.
        /// </summary>
        public void SetResourcePropertyTextG(KS.Gantt.Gantt AGanttD, string AKey, string APropertyKey, string AText)
        {
            var Resource = GetResourceByID( AGanttD, AKey);
            if ((Resource != null) && (APropertyKey != null))
            {
                if (APropertyKey.Equals("Text") || APropertyKey.Equals("Resource"))
                {
                    if (AText == null)
                        Resource.Text = "";
                    else
                        Resource.Text = AText;
                }
                else
                if (APropertyKey.Equals("Role"))
                {
                    if (AText == null)
                        Resource.Role = "";
                    else
                        Resource.Role = AText;
                }
                else
                {
                    if (AText == null)
                        Resource.SetProperty(APropertyKey, "");
                    else
                        Resource.SetProperty(APropertyKey, AText);
                }
            }
        }

        /// <summary>
        /// Targets the schedule chart's resources.
        /// </summary>
        public void SetResourcePropertyText(string AKey, string APropertyKey, string AText)
        {
            SetResourcePropertyTextG(GanttD, AKey, APropertyKey, AText);
        }

        /// <summary>
        /// Targets the cost chart's resources.
        /// </summary>
        public void SetResourcePropertyTextMoney(string AKey, string APropertyKey, string AText)
        {
            SetResourcePropertyTextG(GanttDMoney, AKey, APropertyKey, AText);
        }

        /// <summary>
        /// AhBitmap is a GDI HBITMAP handle passed as an int. Image.FromHbitmap copies the bitmap,
        /// so the caller keeps ownership of the handle.
        /// </summary>
        public int AddImage(int AhBitmap, bool Transparent)
        {
            var bm = Image.FromHbitmap(new IntPtr(AhBitmap));
            // MakeTransparent with no argument takes the bitmap's default transparent colour from
            // its lower-left pixel.
            if (Transparent)
                bm.MakeTransparent();
            imList.Images.Add(bm);
            // Returns the position of the image just added, for use with SetImageIndex; adding a
            // third image to an empty list returns 2.
            return imList.Images.Count - 1;
        }

        /// <summary>
        /// A null name, or a key missing from either chart, leaves both items unchanged.
        /// </summary>
        public void SetItemName(string AKey, string AItemName)
        {
            var Task = GetItemByID( GanttD, AKey);
            var Money = GetItemByID( GanttDMoney, AKey);
            if ((Task != null) && (AItemName != null) && (Money != null))
            {
                Task.Text = AItemName;
                Money.Text = AItemName;
            }
        }

        /// <summary>
        /// The index is not checked against imList here; both items receive the same value.
        /// </summary>
        public void SetImageIndex(string AKey, int AImageIndex)
        {
            var Task = GetItemByID( GanttD, AKey);
            var Money = GetItemByID( GanttDMoney, AKey);
            if ((Task != null) && (Money != null))
            {
                Task.ImageIndex = AImageIndex;
                Money.ImageIndex = AImageIndex;
            }
        }

        /// <summary>
        /// Codes 0 to 4 map from Low to High, and any other code, such as 7 or -1, becomes Normal.
        /// Both items must be TaskItem, and the cost item copies the schedule item's result so the
        /// two stay equal.
        /// </summary>
        public void SetPriority(string AKey, int ATaskPriority)
        {
            var itemTask = GetItemByID( GanttD, AKey);
            var itemMoney = GetItemByID( GanttDMoney, AKey);
            if ((itemTask != null) && (itemMoney != null))
                
                if ((itemTask is TaskItem) && (itemMoney is TaskItem))
                {
                    var Task = itemTask as TaskItem;
                    var Money = itemMoney as TaskItem;
                    switch (ATaskPriority)
                    {
                        case 0:
                            Task.Priority = TaskItem.TaskPriorities.Low;
                            break;
                        case 1:
                            Task.Priority = TaskItem.TaskPriorities.BelowNormal;
                            break;
                        case 2:
                            Task.Priority = TaskItem.TaskPriorities.Normal;
                            break;
                        case 3:
                            Task.Priority = TaskItem.TaskPriorities.AboveNormal;
                            break;
                        case 4:
                            Task.Priority = TaskItem.TaskPriorities.High;
                            break;
                        default:
                            Task.Priority = TaskItem.TaskPriorities.Normal;
                            break;
                    }
                    Money.Priority = Task.Priority;
                }
        }

        /// <summary>
        /// Reverses SetPriority's mapping on the schedule item. A missing or non-task item gives 2,
        /// the same Normal that SetPriority uses for unknown codes.
        /// </summary>
        public int GetPriority(string AKey)
        {
            var itemTask = GetItemByID( GanttD, AKey);
            if (itemTask != null)
                
                if (itemTask is TaskItem)
                {
                    var Task = itemTask as TaskItem;
                    switch (Task.Priority)
                    {
                        case TaskItem.TaskPriorities.Low:
                            return 0;
                        case TaskItem.TaskPriorities.BelowNormal:
                            return 1;
                        case TaskItem.TaskPriorities.Normal:
                            return 2;
                        case TaskItem.TaskPriorities.AboveNormal:
                            return 3;
                        case TaskItem.TaskPriorities.High:
                            return 4;
                    }
                }
            return 2;
        }

        /// <summary>
        /// Codes 0 to 4 map to Active, Suspended, Completed, Waiting and AboutFinish, and any other
        /// code becomes Active. The cost item copies the schedule item's status.
        /// </summary>
        public void SetTaskStatus(string AKey, int ATaskStatus)
        {
            var itemTask = GetItemByID( GanttD, AKey);
            var itemMoney = GetItemByID( GanttDMoney, AKey);
            if ((itemTask != null) && (itemMoney != null))
                
                if ((itemTask is TaskItem) && (itemMoney is TaskItem))
                {
                    var Task = itemTask as TaskItem;
                    var Money = itemMoney as TaskItem;
                    switch (ATaskStatus)
                    {
                        case 0:
                            Task.Status = TaskItem.TaskStates.Active;
                            break;
                        case 1:
                            Task.Status = TaskItem.TaskStates.Suspended;
                            break;
                        case 2:
                            Task.Status = TaskItem.TaskStates.Completed;
                            break;
                        case 3:
                            Task.Status = TaskItem.TaskStates.Waiting;
                            break;
                        case 4:
                            Task.Status = TaskItem.TaskStates.AboutFinish;
                            break;
                        default:
                            Task.Status = TaskItem.TaskStates.Active;
                            break;
                    }
                    Money.Status = Task.Status;
                }
        }

        /// <summary>
        /// Reverses SetTaskStatus's mapping. A missing or non-task item gives 0, which is Active.
        /// </summary>
        public int GetTaskStatus(string AKey)
        {
            var itemTask = GetItemByID( GanttD, AKey);
            if (itemTask != null)
                
                if (itemTask is TaskItem)
                {
                    var Task = itemTask as TaskItem;
                    switch (Task.Status)
                    {
                        case TaskItem.TaskStates.Active:
                            return 0;
                        case TaskItem.TaskStates.Suspended:
                            return 1;
                        case TaskItem.TaskStates.Completed:
                            return 2;
                        case TaskItem.TaskStates.Waiting:
                            return 3;
                        case TaskItem.TaskStates.AboutFinish:
                            return 4;
                    }
                }
            return 0;
        }

        /// <summary>
        /// Type 0 adds to the task column with this key in both grids, 1 to the schedule grid's
        /// resource column only, and 2 to the cost grid's resource column only. Any other type does
        /// nothing, and a grid without that column is skipped on its own.
        /// </summary>
        public void AddColumnValueListItem(int AColDGType, string AKey, string AName, string AObject)
        {
            GanttDataColumn ColDG = null;
            GanttDataColumn ColDGMoney = null;
            switch (AColDGType)
            {
                case 0:
                    ColDG = GanttDG.TaskColumns.ColumnByKey(AKey);
                    ColDGMoney = GanttDGMoney.TaskColumns.ColumnByKey(AKey);
                    break;
                case 1:
                    ColDG = GanttDG.ResourceColumns.ColumnByKey(AKey);
                    break;
                case 2:
                    ColDG = GanttDGMoney.ResourceColumns.ColumnByKey(AKey);
                    break;
                default:
                    return;
            }
            if (ColDG != null)
            {
                ColDG.ValueList.Add(new ValueListItem(AName, AObject));
            }
            if (ColDGMoney != null)
            {
                ColDGMoney.ValueList.Add(new ValueListItem(AName, AObject));
            }
        }

        /// <summary>
        /// Reads from the schedule grid only and accepts types 0 and 1, so a list filled through
        /// type 2 cannot be read here; other types and missing columns give "". AIndex is not
        /// range-checked in this method.
        /// </summary>
        public string GetColumnValueListDataString(int AColDGType, string AKey, int AIndex)
        {
            GanttDataColumn ColDG = null;

            switch (AColDGType)
            {
                case 0:
                    ColDG = GanttDG.TaskColumns.ColumnByKey(AKey);
                    break;
                case 1:
                    ColDG = GanttDG.ResourceColumns.ColumnByKey(AKey);
                    break;
                default:
                    return "";
            }
            if (ColDG != null)
            {
                return ColDG.ValueList[AIndex].Text;
            }
            return "";
        }

        /// <summary>
        /// Unlike AddColumnValueListItem, type 1 clears the resource column in both grids, and
        /// there is no type 2.
        /// </summary>
        public void ClearColumnValueList(int AColDGType, string AKey)
        {
            GanttDataColumn ColDG = null;
            GanttDataColumn ColDGMoney = null;
            switch (AColDGType)
            {
                case 0:
                    ColDG = GanttDG.TaskColumns.ColumnByKey(AKey);
                    ColDGMoney = GanttDGMoney.TaskColumns.ColumnByKey(AKey);
                    break;
                case 1:
                    ColDG = GanttDG.ResourceColumns.ColumnByKey(AKey);
                    ColDGMoney = GanttDGMoney.ResourceColumns.ColumnByKey(AKey);
                    break;
                default:
                    return;
            }
            if (ColDG != null)
                ColDG.ValueList.Clear();
            if (ColDGMoney != null)
                ColDGMoney.ValueList.Clear();
        }

        /// <summary>
        /// The colours are Win32 COLORREF integers in 0x00BBGGRR order, so 0x0000FF gives red. The
        /// bar's foreground and background both take ABackColor, and all the settings are written
        /// to both items.
        /// </summary>
        public void SetItemStyle(string AKey, int ABackColor, int ABorderColor, int ABorderWidth)
        {
            var Task = GetItemByID( GanttD, AKey);
            var Money = GetItemByID( GanttDMoney, AKey);
            if ((Task != null) && (Money != null))
            {
                Task.FormatStyle.ForegroundStyle.Color = ColorTranslator.FromWin32(ABackColor);
                Task.FormatStyle.BackgroundStyle.Color = ColorTranslator.FromWin32(ABackColor);
                Task.FormatStyle.BorderStyle.Color = ColorTranslator.FromWin32(ABorderColor);
                Task.FormatStyle.BorderStyle.LineWidth = ABorderWidth;
                Money.FormatStyle.ForegroundStyle.Color = ColorTranslator.FromWin32(ABackColor);
                Money.FormatStyle.BackgroundStyle.Color = ColorTranslator.FromWin32(ABackColor);
                Money.FormatStyle.BorderStyle.Color = ColorTranslator.FromWin32(ABorderColor);
                Money.FormatStyle.BorderStyle.LineWidth = ABorderWidth;
            }
        }

        /// <summary>
        /// AFontStyle is cast to FontStyle flags, so 3 is Bold plus Italic, and the size is in
        /// points. Each item gets its own Font instance.
        /// </summary>
        public void SetItemFont(string AKey, string AFontName, int AFontStyle, int AFontSize)
        {
            var Task = GetItemByID( GanttD, AKey);
            var Money = GetItemByID( GanttDMoney, AKey);
            if ((Task != null) && (Money != null))
            {
                Task.FormatStyle.ForegroundStyle.Font = new Font(AFontName, AFontSize, (FontStyle) AFontStyle,
                    GraphicsUnit.Point, 204);
                Money.FormatStyle.ForegroundStyle.Font = new Font(AFontName, AFontSize, (FontStyle) AFontStyle,
                    GraphicsUnit.Point, 204);
            }
        }

        /// <summary>
        /// Each chart looks up the keys independently, so the relation is created in a chart only
        /// where both keys resolve to tasks there.
        /// </summary>
        public void CreateRelation(string AKeyFrom, string AKeyTo, bool ASoft, int AWay)
        {
            CreateRelationTasks(GanttD, AKeyFrom, AKeyTo, ASoft, AWay);
            CreateRelationTasks(GanttDMoney, AKeyFrom, AKeyTo, ASoft, AWay);
        }

        /// <summary>
        /// Removes the link between the two tasks in each chart, in either direction.
        /// </summary>
        public void DeleteRelation(string AKeyFrom, string AKeyTo)
        {
            DeleteRelationTasks(GanttD, AKeyFrom, AKeyTo);
            DeleteRelationTasks(GanttDMoney, AKeyFrom, AKeyTo);
        }

        /// <summary>
        /// The chart is refreshed and repainted even when a key is not found.
        /// </summary>
        public void DeleteRelationTasks(KS.Gantt.Gantt AGantt, string AKeyFrom, string AKeyTo)
        {
            var itemTaskFrom = GetItemByID(AGantt, AKeyFrom);
            var itemTaskTo = GetItemByID(AGantt, AKeyTo);
            if ((itemTaskFrom != null) && (itemTaskTo != null))
                
                if ((itemTaskFrom is TaskItem) && (itemTaskTo is TaskItem))
                {
                    // The arguments are passed in the To, From order that DeleteAllTaskRelations
                    // declares.
                    DeleteAllTaskRelations(itemTaskTo as TaskItem,
                        itemTaskFrom as TaskItem);
                }
            AGantt.Refresh();
            AGantt.Invalidate();
        }

        /// <summary>
        /// Produces the same 0 to 3 codes that CreateRelationTasks accepts as AWay. With AInvert
        /// set, only 1 and 2 swap places: Finish_to_Start gives 2 and Start_to_Start gives 1, while
        /// 0 and 3 are unchanged. An unlisted type gives 1.
        /// </summary>
        public int GetTaskRelationInt(TaskRelationTypes ATaskRelationType, bool AInvert)
        {
            int val = 1;
            switch (ATaskRelationType)
            {
                case TaskRelationTypes.Start_to_Finish:
                    val = 0;
                    break;
                case TaskRelationTypes.Finish_to_Start:
                    val = 1;
                    break;
                case TaskRelationTypes.Start_to_Start:
                    val = 2;
                    break;
                case TaskRelationTypes.Finish_to_Finish:
                    val = 3;
                    break;
                default:
                    val = 1;
                    break;
            }
            if (AInvert)
            {
                if (val == 1)
                    val = 2;
                else
                if (val == 2)
                    val = 1;
            }
            return val;
        }

        /// <summary>
        /// Looks first for the dependency stored on the target that points at the source, which is
        /// the orientation CreateRelationTasks creates, and reports it as is. A link stored the
        /// other way is reported through the inverted mapping. The result is -1 when there is no
        /// link or either item is not a task, and only the schedule chart is checked.
        /// </summary>
        public int GetRelationType(string AKeyFrom, string AKeyTo)
        {
            var itemTaskFrom = GetItemByID(GanttD, AKeyFrom);
            var itemTaskTo = GetItemByID(GanttD, AKeyTo);
            if ((itemTaskFrom != null) && (itemTaskTo != null))
                
                if ((itemTaskFrom is TaskItem) && (itemTaskTo is TaskItem))
                {
                    var taskFrom = itemTaskFrom as TaskItem;
                    var taskTo = itemTaskTo as TaskItem;
                    if (taskTo.Dependencies.ContainsTask(taskFrom))
                    {
                        var relat = taskTo.Dependencies.FindTask(taskFrom);
                        if (relat != null)
                            return GetTaskRelationInt(relat.TaskRelationType, false);
                    }
                    if (taskFrom.Dependencies.ContainsTask(taskTo))
                    {
                        var relat = taskFrom.Dependencies.FindTask(taskTo);
                        if (relat != null)
                            return GetTaskRelationInt(relat.TaskRelationType, true);
                    }
                }
            return -1;
        }

        /// <summary>
        /// Checks each direction before removing it, so a pair with a link one way only, or no link
        /// at all, is handled without error.
        /// </summary>
        private void DeleteAllTaskRelations(TaskItem ATaskTo, TaskItem ATaskFrom)
        {
            if (ATaskTo.Dependencies.ContainsTask(ATaskFrom))
                ATaskTo.Dependencies.RemoveTask(ATaskFrom);
            if (ATaskFrom.Dependencies.ContainsTask(ATaskTo))
                ATaskFrom.Dependencies.RemoveTask(ATaskTo);
        }

        /// <summary>
        /// Maps AWay 0 to 3 to Start_to_Finish, Finish_to_Start, Start_to_Start and
        /// Finish_to_Finish, and any other value to Finish_to_Start. ASoft chooses Soft or Hard
        /// mode. The relation is stored in the target task's Dependencies and refers to the source
        /// task.
        /// </summary>
        public void CreateRelationTasks(KS.Gantt.Gantt AGanttD, string AKeyFrom, string AKeyTo, bool ASoft, int AWay)
        {
            var itemTaskFrom = GetItemByID( AGanttD, AKeyFrom);
            var itemTaskTo = GetItemByID( AGanttD, AKeyTo);
            TaskRelation taskRel;
            TaskItem taskFrom;
            TaskItem taskTo;
            if ((itemTaskFrom != null) && (itemTaskTo != null))
            {
                if ((itemTaskFrom is TaskItem) && (itemTaskTo is TaskItem))
                {
                    taskFrom = itemTaskFrom as TaskItem;
                    taskTo = itemTaskTo as TaskItem;
                    // Any link between the pair in either direction is removed first, so after
                    // this call the pair holds only the new relation and repeated calls do not
                    // stack duplicates.
                    DeleteAllTaskRelations(taskTo, taskFrom);
                    taskRel = new TaskRelation(taskFrom);
                    // Every new relation starts with IsCriticalPath cleared.
                    taskRel.IsCriticalPath = false;
                    switch (AWay)
                    {
                        case 0:
                            taskRel.TaskRelationType = TaskRelationTypes.Start_to_Finish;
                            break;
                        case 1:
                            taskRel.TaskRelationType = TaskRelationTypes.Finish_to_Start;
                            break;
                        case 2:
                            taskRel.TaskRelationType = TaskRelationTypes.Start_to_Start;
                            break;
                        case 3:
                            taskRel.TaskRelationType = TaskRelationTypes.Finish_to_Finish;
                            break;
                        default:
                            taskRel.TaskRelationType = TaskRelationTypes.Finish_to_Start;
                            break;
                    }
                    if (ASoft)
                        taskRel.TaskRelationMode = TaskRelationModes.Soft;
                    else
                        taskRel.TaskRelationMode = TaskRelationModes.Hard;
                    taskTo.Dependencies.Add(taskRel);
                    // Unlike DeleteRelationTasks, the chart is redrawn only when a relation was
                    // actually added.
                    AGanttD.Refresh();
                    AGanttD.Invalidate();
                }
            }
        }

        /// <summary>
        /// Empties the dependency list of this task in both charts. Dependencies that other tasks
        /// hold towards it are not touched here.
        /// </summary>
        public void DeleteAllRelation(string AKey)
        {
            var itemTask = GetItemByID( GanttD, AKey);
            var itemMoney = GetItemByID( GanttDMoney, AKey);
            if ((itemTask != null) && (itemMoney != null))
                
                if ((itemTask is TaskItem) && (itemMoney is TaskItem))
                {
                    var Task = itemTask as TaskItem;
                    var Money = itemMoney as TaskItem;
                    Task.Dependencies.Clear();
                    Money.Dependencies.Clear();
                }
        }

        /// <summary>
        /// Forwards grid mouse-up events to the host, and only when m_InterfaceEvents is set. Left
        /// maps to 1, Right to 2, Middle to 16, and any other button to 1.
        /// </summary>
        private void GanttDG_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_InterfaceEvents != null)
            {
                int MessageButton;
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        MessageButton = 1;
                        break;
                    case MouseButtons.Right:
                        MessageButton = 2;
                        break;
                    case MouseButtons.Middle:
                        MessageButton = 16;
                        break;
                    default:
                        MessageButton = 1;
                        break;
                }
                // The point is shifted by panelGantt's Left and Top, so a click at (10, 5) with
                // the panel at (200, 30) is reported as (210, 35). The last argument is true when
                // the click is within the header height of whichever chart is visible.
                if (GanttD.Visible)
                    m_InterfaceEvents.OnDataGridMouseUp(e.X + panelGantt.Left, e.Y + panelGantt.Top, MessageButton,
                        e.Y <= GanttD.HeaderManager.Height);
                else
                    m_InterfaceEvents.OnDataGridMouseUp(e.X + panelGantt.Left, e.Y + panelGantt.Top, MessageButton,
                        e.Y <= GanttDMoney.HeaderManager.Height);
            }
        }

        /// <summary>
        /// Returns 1 for the schedule Gantt view and 2 for its resource view. Any cost view gives
        /// 3, including the Gantt view set with 9500. Other schedule view modes report 1.
        /// </summary>
        public int GetViewMode()
        {
            if (GanttD.Visible)
            {
                if (GanttD.ViewMode == Gantt.ViewModes.Gantt)
                    return 1;
                if (GanttD.ViewMode == Gantt.ViewModes.Resources)
                    return 2;
            }
            else
                return 3;
            return 1;
        }

        /// <summary>
        /// Each branch acts only when the target view is not already shown, so repeating a call
        /// does not re-filter or reset the selection. Values other than 1, 2, 3 and 9500 are
        /// ignored. 3 is the cost chart's resource view, and 9500 its Gantt view.
        /// </summary>
        public void SetViewMode(int AViewMode)
        {
            switch (AViewMode)
            {
                case 1:
                    // Switches when the schedule chart is hidden, for example while the cost chart
                    // is shown, as well as when it is in another mode.
                    if ((!GanttD.Visible) || (GanttD.ViewMode != Gantt.ViewModes.Gantt))
                    {

                        GanttD.ViewMode = Gantt.ViewModes.Gantt;
                        panelFilterText.Visible = true;
                        // Switching back to the Gantt view applies the current filter text again and
                        // selects the first row.
                        FindByText(tbFindText.Text);
                        SelectItemDGRow(0);

                        {
                            // Показываем колонки грэг графике
                            GanttD.HeaderManager.WeekHeader.Visible = true;
                            GanttD.HeaderManager.MonthHeader.Visible = true;
                        }

                        // The cost pair is hidden and the schedule pair shown last, after the
                        // mode, filter and headers are set up.
                        GanttDMoney.Visible = false;
                        GanttDGMoney.Visible = false;
                        GanttD.Visible = true;
                        GanttDG.Visible = true;
                    }
                    break;
                case 2:
                    if ((!GanttD.Visible) || (GanttD.ViewMode != Gantt.ViewModes.Resources))
                    {
                        {
                            panelFilterText.Visible = false;
                        }

                        // The filter panel is hidden in the resource view, so every task and
                        // resource is made visible. Without this, rows hidden by an earlier filter
                        // would stay hidden with no way to clear them.
                        for (int i = 0; i < GanttD.Tasks.Count; i++)
                        {
                            GanttD.Tasks[i].Visible = true;
                        }
                        for (int i = 0; i < GanttD.Resources.Count; i++)
                        {
                            GanttD.Resources[i].Visible = true;
                        }
                        GanttD.ViewMode = Gantt.ViewModes.Resources;
                        GanttDMoney.Visible = false;
                        GanttDGMoney.Visible = false;
                        GanttD.Visible = true;
                        GanttDG.Visible = true;
                    }
                    break;
                case 3:
                    // Unlike modes 1 and 2, this test also checks the grid's visibility, so it
                    // switches when either the cost chart or its grid is hidden.
                    if ((!GanttDMoney.Visible) || (!GanttDGMoney.Visible) ||
                        (GanttDMoney.ViewMode != Gantt.ViewModes.Resources))
                    {

                        // Showing the cost pair hides the schedule pair and the filter panel; the
                        // tasks' filter visibility is left as it was.
                        GanttDMoney.Visible = true;
                        GanttDGMoney.Visible = true;
                        GanttD.Visible = false;
                        GanttDG.Visible = false;
                        panelFilterText.Visible = false;
                        GanttDMoney.ViewMode = Gantt.ViewModes.Resources;
                    }
                    break;
                case 9500:
                    if ((!GanttDMoney.Visible) || (!GanttDGMoney.Visible) ||
                        (GanttDMoney.ViewMode != Gantt.ViewModes.Gantt))
                    {
                        GanttDMoney.Visible = true;
                        GanttDGMoney.Visible = true;
                        GanttD.Visible = false;
                        GanttDG.Visible = false;
                        panelFilterText.Visible = false;
                        GanttDMoney.ViewMode = Gantt.ViewModes.Gantt;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds only to the schedule chart. The key is stored in the resource's custom "ind"
        /// property, and both dates are converted from OLE Automation doubles.
        /// </summary>
        public void AddResource(string AResourceName, double AStartDate, double AEndDate, string AKey)
        {
            var item = new ResourceItem();
            item.SetProperty("ind", AKey);
            item.Text = AResourceName;
            item.EndDate = DateTime.FromOADate(AEndDate);
            item.StartDate = DateTime.FromOADate(AStartDate);
            GanttD.AddResource(item);
        }

        /// <summary>
        /// Returns "" for a missing resource or a null name, so callers never receive null.
        /// </summary>
        public string GetResourceNameG(KS.Gantt.Gantt AGanttD, string AKey)
        {
            var Resource = GetResourceByID( AGanttD, AKey);
            if (Resource != null)
            {
                if (Resource.Text != null)
                {
                    return Resource.Text;
                }
            }
            return "";
        }

        /// <summary>
        /// Reads the name from the schedule chart.
        /// </summary>
        public string GetResourceName(string AKey)
        {
            return GetResourceNameG(GanttD, AKey);
        }

        /// <summary>
        /// Reads the name from the cost chart.
        /// </summary>
        public string GetResourceNameMoney(string AKey)
        {
            return GetResourceNameG(GanttDMoney, AKey);
        }
    }
}
