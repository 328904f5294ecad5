/*
 * Handles item removal, dependency lookups, grid column visibility and work-calendar editing for
 * two Gantt controls, GanttD and GanttDMoney. Most reads come from GanttD. Calendar setters for
 * tasks and working days or hours write to both controls, GanttDMoney first, and pick calendars by
 * list position. The two CalendarList collections are therefore treated as matching index by
 * index. Items are found by key through GetItemByID. Values handed back to callers come from the
 * items' "ind" and "Calendar" properties or from calendar Text.
 */
using System;
using System.Linq;
using RemObjects.Hydra;
using System.Windows.Forms;
using RemObjects.Hydra.CrossPlatform;
using System.Collections.Generic;

using KS.Gantt;
using KS.Gantt.Calendars;

namespace GanttPlugin
{
    public partial class HdrVPluginGantt : RemObjects.Hydra.VisualPlugin, IGanttInterface, IHYCrossPlatformInterface
    {

        /// <summary>
        /// Removes the task or group found under AKey. A found item that is neither a TaskItem nor
        /// a GroupItem is left in place, although layout is still suspended and resumed. An unknown
        /// key does nothing.
        /// </summary>
        private void DeleteItemG(KS.Gantt.Gantt AGantt, string AKey)
        {
            KS.Gantt.GanttItem lGanttItem = GetItemByID(AGantt, AKey);
            if (lGanttItem != null)
            {
                // The removal and the AutoMoveItems call both run between SuspendItemLayout and
                // ResumeItemLayout, so the pair must stay balanced around them.
                AGantt.SuspendItemLayout();

                if (lGanttItem is KS.Gantt.TaskItem)
                    AGantt.Tasks.Remove(lGanttItem as TaskItem);
                else if (lGanttItem is KS.Gantt.GroupItem)
                    AGantt.Groups.Remove(lGanttItem as GroupItem);

                AGantt.AutoMoveItems();

                AGantt.ResumeItemLayout();
            }
        }

        /// <summary>
        /// Returns "" when the key is unknown, when the item has no parent, or when the parent has
        /// no "ind" property. Otherwise the parent's "ind" is converted with ToString.
        /// </summary>
        public string GetItemParentKey(string AKey)
        {
            KS.Gantt.GanttItem lGanttItem = GetItemByID(GanttD, AKey);
            if (lGanttItem != null)
                if (lGanttItem.ParentItem != null && lGanttItem.ParentItem.GetProperty("ind") != null)
                    return lGanttItem.ParentItem.GetProperty("ind").ToString();

            return "";
        }

        /// <summary>
        /// Returns the "ind" property of the first Finish_to_Start dependency of the task that
        /// carries one. Returns "" when the key is not a task or nothing matches.
        /// </summary>
        public string GetTaskPrev(string AKey)
        {
            KS.Gantt.GanttItem lGanttItem = GetItemByID(GanttD, AKey);
            if (lGanttItem != null)
            {
                // Keys that resolve to groups fall through to "". The "as string" casts below
                // yield null if "ind" holds a non-string value, so callers can receive null as
                // well as "".
                if (lGanttItem is KS.Gantt.TaskItem)
                {
                    TaskItem lTaskItem = lGanttItem as TaskItem;

                    if (lTaskItem.Dependencies.Count > 0)
                    {
                        foreach (TaskRelation lTR in lTaskItem.Dependencies)
                        {
                            if (lTR.TaskRelationType == TaskRelationTypes.Finish_to_Start)
                            {
                                if (lTR.Task != null)
                                {
                                    if (lTR.Task.GetProperty("ind") != null)
                                        return lTR.Task.GetProperty("ind") as string;
                                }
                            }
                        }
                    }

                    // Runs only when the task's own dependencies gave no result. It walks
                    // GanttD.Tasks in list order and returns "ind" from the first Start_to_Start
                    // relation whose Task carries one.
                    foreach (TaskItem lTask in GanttD.Tasks)
                    {
                        if (lTask.Dependencies.Count > 0)
                        {
                            foreach (TaskRelation lTR in lTask.Dependencies)
                            {
                                if (lTR.TaskRelationType == TaskRelationTypes.Start_to_Start)
                                {
                                    if (lTR.Task != null)
                                    {
                                        if (lTR.Task.GetProperty("ind") != null)
                                            return lTR.Task.GetProperty("ind") as string;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Uses the same scan as GetTaskPrev with the relation types swapped: Start_to_Start is
        /// checked first on the task's own dependencies.
        /// </summary>
        public string GetTaskNext(string AKey)
        {
            KS.Gantt.GanttItem lGanttItem = GetItemByID(GanttD, AKey);
            if (lGanttItem != null)
            {
                if (lGanttItem is KS.Gantt.TaskItem)
                {
                    TaskItem lTaskItem = lGanttItem as TaskItem;
                    if (lTaskItem.Dependencies.Count > 0)
                    {
                        foreach (TaskRelation lTR in lTaskItem.Dependencies)
                        {
                            if (lTR.TaskRelationType == TaskRelationTypes.Start_to_Start)
                            {
                                if (lTR.Task != null)
                                {
                                    if (lTR.Task.GetProperty("ind") != null)
                                        return lTR.Task.GetProperty("ind") as string;
                                }
                            }
                        }
                    }

                    // Fallback scan over GanttD.Tasks in list order. It returns "ind" from the
                    // first Finish_to_Start relation whose Task has that property.
                    foreach (TaskItem lTask in GanttD.Tasks)
                    {
                        if (lTask.Dependencies.Count > 0)
                        {
                            foreach (TaskRelation lTR in lTask.Dependencies)
                            {
                                if (lTR.TaskRelationType == TaskRelationTypes.Finish_to_Start)
                                {
                                    if (lTR.Task != null)
                                    {
                                        if (lTR.Task.GetProperty("ind") != null)
                                            return lTR.Task.GetProperty("ind") as string;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            return "";
        }


        /// <summary>
        /// An unknown column key is ignored. A known one is changed and the grid is invalidated so
        /// it repaints with the new visibility.
        /// </summary>
        public void SetColumnVisible(string AColumnKey, bool AVisible)
        {
            GanttDataColumn lGanttDataColumn = GanttDG.TaskColumns.ColumnByKey(AColumnKey);
            if (lGanttDataColumn != null)
            {
                lGanttDataColumn.Visible = AVisible;
                GanttDG.Invalidate();
            }
        }

        /// <summary>
        /// Returns false both for hidden columns and for keys that do not match any column.
        /// </summary>
        public bool GetColumnVisible(string AColumnKey)
        {
            GanttDataColumn lGanttDataColumn = GanttDG.TaskColumns.ColumnByKey(AColumnKey);
            if (lGanttDataColumn != null)
                return lGanttDataColumn.Visible;

            return false;

        }

        /// <summary>
        /// The label is updated before UpdateSplitterPanels runs, so that call sees the new text
        /// and visibility.
        /// </summary>
        public void SetDiagramWarningMessage(string AText, bool AVisible)
        {
            labelDiagramWarning.Text = AText;
            labelDiagramWarning.Visible = AVisible;
            UpdateSplitterPanels();
        }

        /// <summary>
        /// Tasks are searched before groups, so a task wins if both share a record id. The match is
        /// ordinal and ignores case: "ABC" matches "abc". Only the first match is removed.
        /// </summary>
        private void DeleteItemByRecordIDG(KS.Gantt.Gantt AGantt, string ARecordID)
        {
            KS.Gantt.GanttItem lItem = null;

            foreach (TaskItem lTask in AGantt.Tasks)
            {
                if (lTask.GetProperty("recordid") != null)
                    if ((lTask.GetProperty("recordid") as string).Equals(ARecordID, StringComparison.OrdinalIgnoreCase))
                    {
                        lItem = lTask;
                        break;
                    }
            }

            if (lItem == null)
            {
                foreach (GroupItem lGroup in AGantt.Groups)
                {
                    if (lGroup.GetProperty("recordid") != null)
                        if ((lGroup.GetProperty("recordid") as string).Equals(ARecordID, StringComparison.OrdinalIgnoreCase))
                        {
                            lItem = lGroup;
                            break;
                        }
                }
            }

            // Removal uses the same suspend, remove, AutoMoveItems, resume order as DeleteItemG.
            if (lItem != null)
            {
                AGantt.SuspendItemLayout();

                if (lItem is KS.Gantt.TaskItem)
                    AGantt.Tasks.Remove(lItem as TaskItem);
                else if (lItem is KS.Gantt.GroupItem)
                    AGantt.Groups.Remove(lItem as GroupItem);

                AGantt.AutoMoveItems();

                AGantt.ResumeItemLayout();
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, and the first matching position wins. The
        /// result is an index into GanttD.CalendarList, or -1 when no calendar matches. The
        /// index-based calendar methods below expect this kind of value.
        /// </summary>
        public int FindCalendarByName(string ACalendarText)
        {
            for (int lCalIndex = 0; lCalIndex < GanttD.CalendarList.Count; lCalIndex++) 
            {
                if (GanttD.CalendarList[lCalIndex].Text.ToString().Equals(ACalendarText, StringComparison.Ordinal))
                {
                    return lCalIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Uses the same numbering as System.DayOfWeek, 0 for Sunday through 6 for Saturday. Any
        /// other value, such as 7 or -1, falls back to Monday rather than failing.
        /// </summary>
        public DayOfWeek GetDayOfWeekFromInt(int ADayOfWeek)
        {
            switch (ADayOfWeek)
            {
                case 0: return DayOfWeek.Sunday;
                case 1: return DayOfWeek.Monday;
                case 2: return DayOfWeek.Tuesday;
                case 3: return DayOfWeek.Wednesday;
                case 4: return DayOfWeek.Thursday;
                case 5: return DayOfWeek.Friday;
                case 6: return DayOfWeek.Saturday;
                default: return DayOfWeek.Monday;
            }
        }

        /// <summary>
        /// Reads GanttD only. An out-of-range index, including -1, or a calendar with no
        /// WorkingDays gives false, so false also means "no such calendar".
        /// </summary>
        public bool IsWorkDayInCalendar(int ACalIndex, int ADayOfWeek)
        {
            if ((ACalIndex >= 0) && (ACalIndex < GanttD.CalendarList.Count))
            {
                if (GanttD.CalendarList[ACalIndex].WorkingDays != null)
                    return GanttD.CalendarList[ACalIndex].WorkingDays.IsWorkingDay(GetDayOfWeekFromInt(ADayOfWeek));
            }

            return false;
        }

        /// <summary>
        /// ACalIndex selects an entry of the given control's CalendarList, and -1 selects its
        /// DefaultCalendar. Any other out-of-range index, or a listed calendar without WorkingDays,
        /// returns false and changes nothing.
        /// </summary>
        private bool SetWorkDayInCalendarG(KS.Gantt.Gantt AGanttD, int ACalIndex, int ADayOfWeek, bool AIs)
        {
            if ((ACalIndex >= 0) && (ACalIndex < AGanttD.CalendarList.Count))
            {
                if (AGanttD.CalendarList[ACalIndex].WorkingDays != null)
                {
                    AGanttD.CalendarList[ACalIndex].WorkingDays.SetWorkingDay(GetDayOfWeekFromInt(ADayOfWeek), AIs);

                    // After flagging a day as working, the calendar is asked again. If it still
                    // does not report the day as working, a 0 to 24 span is added for that day.
                    // For example, ADayOfWeek 6 with AIs true sets Saturday and may then add
                    // WorkingHour(0, 24).
                    if (AIs)
                        if (!AGanttD.CalendarList[ACalIndex].WorkingDays.IsWorkingDay(GetDayOfWeekFromInt(ADayOfWeek)))
                        {
                            AGanttD.CalendarList[ACalIndex].WorkingDays.AddWorkingHour(GetDayOfWeekFromInt(ADayOfWeek), new WorkingHour(0, 24));
                        }

                    return true;
                }
            }
            else if (ACalIndex == -1)
            {
                AGanttD.DefaultCalendar.WorkingDays.SetWorkingDay(GetDayOfWeekFromInt(ADayOfWeek), AIs);
                if (AIs)
                    if (!AGanttD.DefaultCalendar.WorkingDays.IsWorkingDay(GetDayOfWeekFromInt(ADayOfWeek)))
                    {
                        AGanttD.DefaultCalendar.WorkingDays.AddWorkingHour(GetDayOfWeekFromInt(ADayOfWeek), new WorkingHour(0, 24));
                    }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Both controls get the same index. The GanttDMoney result is discarded, so the returned
        /// value only reports whether GanttD was changed.
        /// </summary>
        public bool SetWorkDayInCalendar(int ACalIndex, int ADayOfWeek, bool AIs)
        {
            SetWorkDayInCalendarG(GanttDMoney, ACalIndex, ADayOfWeek, AIs);
            return SetWorkDayInCalendarG(GanttD, ACalIndex, ADayOfWeek, AIs);
        }

        /// <summary>
        /// -1 signals an invalid index or missing WorkingDays, which keeps it apart from 0, meaning
        /// a valid day with no spans. Only GanttD is read, and -1 here does not mean the default
        /// calendar.
        /// </summary>
        public int GetWorkingHourListCount(int ACalIndex, int ADayOfWeek)
        {
            if ((ACalIndex >= 0) && (ACalIndex < GanttD.CalendarList.Count))
            {
                if (GanttD.CalendarList[ACalIndex].WorkingDays != null)
                {
                    return GanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek)).Count;
                }
            }

            return -1;
        }

        /// <summary>
        /// On any failure both outputs are set to 0 and false is returned. AHourItem must lie in 0
        /// to Count-1 of the day's span list.
        /// </summary>
        public bool GetWorkingHourInDayOfCalendar(int ACalIndex, int ADayOfWeek, int AHourItem, out double AStartHour, out double AEndHour)
        {
            if ((ACalIndex >= 0) && (ACalIndex < GanttD.CalendarList.Count))
            {
                if (GanttD.CalendarList[ACalIndex].WorkingDays != null)
                {
                    if ((AHourItem >= 0) && (AHourItem < GanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek)).Count))
                    {
                        AStartHour = GanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek))[AHourItem].StartHour;
                        AEndHour = GanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek))[AHourItem].EndHour;
                        return true;
                    }
                }
            }

            AStartHour = 0;
            AEndHour = 0;

            return false;
        }

        /// <summary>
        /// Equal start and end values are rejected with false. An AHourItem at or past the span
        /// count appends a new span at the end: with 2 spans and AHourItem 5, the new span becomes
        /// item 2. Indexes 0 to Count-1 edit that span in place, and negative indexes return false.
        /// </summary>
        private bool SetWorkingHourInDayOfCalendarG(KS.Gantt.Gantt AGanttD, int ACalIndex, int ADayOfWeek, int AHourItem, double AStartHour, double AEndHour)
        {
            if ((ACalIndex >= 0) && (ACalIndex < AGanttD.CalendarList.Count))
            {
                if (AGanttD.CalendarList[ACalIndex].WorkingDays != null)
                {
                    if (AStartHour != AEndHour)
                    {
                        if (AHourItem >= AGanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek)).Count)
                        {
                            AGanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek)).Add(new WorkingHour(AStartHour, AEndHour));
                            return true;
                        }
                        else if (AHourItem >= 0)
                        {
                            AGanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek))[AHourItem].StartHour = AStartHour;
                            AGanttD.CalendarList[ACalIndex].WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek))[AHourItem].EndHour = AEndHour;
                            return true;
                        }
                    }
                }
            }
            else if (ACalIndex == -1)
            {
                if (AStartHour != AEndHour)
                {
                    if (AHourItem >= AGanttD.DefaultCalendar.WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek)).Count)
                    {
                        AGanttD.DefaultCalendar.WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek)).Add(new WorkingHour(AStartHour, AEndHour));
                        return true;
                    }
                    else if (AHourItem >= 0)
                    {
                        AGanttD.DefaultCalendar.WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek))[AHourItem].StartHour = AStartHour;
                        AGanttD.DefaultCalendar.WorkingDays.WorkingHours(GetDayOfWeekFromInt(ADayOfWeek))[AHourItem].EndHour = AEndHour;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies to GanttDMoney first and returns only the GanttD result, as SetWorkDayInCalendar
        /// does.
        /// </summary>
        public bool SetWorkingHourInDayOfCalendar(int ACalIndex, int ADayOfWeek, int AHourItem, double AStartHour, double AEndHour)
        {
            SetWorkingHourInDayOfCalendarG(GanttDMoney, ACalIndex, ADayOfWeek, AHourItem, AStartHour, AEndHour);
            return SetWorkingHourInDayOfCalendarG(GanttD, ACalIndex, ADayOfWeek, AHourItem, AStartHour, AEndHour);
        }

        /// <summary>
        /// Returns "" when the key is unknown, when it is not a task, or when the task has no
        /// Calendar.
        /// </summary>
        public string GetTaskCalendar(string ATaskKey)
        {
            KS.Gantt.GanttItem lGanttItem = GetItemByID(GanttD, ATaskKey);
            if (lGanttItem != null)
            {
                if (lGanttItem is KS.Gantt.TaskItem)
                {
                    if ((lGanttItem as TaskItem).Calendar != null)
                    {
                        return (lGanttItem as TaskItem).Calendar.Text;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// The index must be valid in both calendar lists, and the key must resolve to a TaskItem
        /// in both controls. Otherwise nothing changes. Each task gets the key of the calendar at
        /// that position in its own control's list.
        /// </summary>
        public void SetTaskCalendar(string ATaskKey, int ACalIndex)
        {
            if ((ACalIndex >= 0) && (ACalIndex < GanttD.CalendarList.Count) && (ACalIndex < GanttDMoney.CalendarList.Count))
            {
                KS.Gantt.GanttItem lGanttItem = GetItemByID(GanttD, ATaskKey);
                KS.Gantt.GanttItem lGanttItemMoney = GetItemByID(GanttDMoney, ATaskKey);
                if ((lGanttItem != null) && (lGanttItemMoney != null))
                {
                    if ((lGanttItem is KS.Gantt.TaskItem) && (lGanttItemMoney is KS.Gantt.TaskItem))
                    {
                        (lGanttItem as TaskItem).CalendarKey = GanttD.CalendarList[ACalIndex].Key;
                        (lGanttItemMoney as TaskItem).CalendarKey = GanttDMoney.CalendarList[ACalIndex].Key;
                    }
                }
            }
        }

        /// <summary>
        /// The name is looked up only in GanttD.CalendarList, and the index found is reused for
        /// GanttDMoney. For example, a match at position 2 takes CalendarList[2].Key from each
        /// control and stores "2" as each task's "Calendar" property. An unmatched name changes
        /// nothing.
        /// </summary>
        public void SetTaskCalendarColumnValue(string ATaskKey, string ACalendarName)
        {
            KS.Gantt.GanttItem lGanttItem = GetItemByID(GanttD, ATaskKey);
            KS.Gantt.GanttItem lGanttItemMoney = GetItemByID(GanttDMoney, ATaskKey);
            if ((lGanttItem != null) && (lGanttItemMoney != null))
            {
                if ((lGanttItem is KS.Gantt.TaskItem) && (lGanttItemMoney is KS.Gantt.TaskItem))
                {
                    TaskItem lTaskItem = lGanttItem as TaskItem;
                    TaskItem lTaskItemMoney = lGanttItemMoney as TaskItem;

                    int lCalIndex = -1;
                    for (int lIndex = 0; lIndex < GanttD.CalendarList.Count; lIndex++) 
                    {
                        if (GanttD.CalendarList[lIndex].Text.Equals(ACalendarName, StringComparison.Ordinal))
                        {
                            lCalIndex = lIndex;
                            break;
                        }
                    }

                    if ((lCalIndex != -1) && (lCalIndex < GanttD.CalendarList.Count) && (lCalIndex < GanttDMoney.CalendarList.Count))
                    {
                        lTaskItem.CalendarKey = GanttD.CalendarList[lCalIndex].Key;
                        lTaskItemMoney.CalendarKey = GanttDMoney.CalendarList[lCalIndex].Key;

                        lTaskItem.SetProperty("Calendar", lCalIndex.ToString());
                        lTaskItemMoney.SetProperty("Calendar", lCalIndex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The resource is taken from GanttDMoney while that control is visible, otherwise from
        /// GanttD. An unknown key passes null, which the overload ignores.
        /// </summary>
        public void RefreshResource(string AKey)
        {
            KS.Gantt.ResourceItem lResource = null;
            if (GanttDMoney.Visible)
            {
                lResource = GetResourceByID(GanttDMoney, AKey);
            }
            else
            {
                lResource = GetResourceByID(GanttD, AKey);
            }
  
            RefreshResource(lResource);
        }

        /// <summary>
        /// Expansion is toggled twice in opposite directions, so the resource ends in the same
        /// expanded or collapsed state it started in.
        /// </summary>
        private void RefreshResource(KS.Gantt.ResourceItem AResource)
        {
            if (AResource != null)
            {
                if (AResource.IsExpanded)
                {
                    AResource.Collapse();
                    AResource.Expand();
                }
                else
                {
                    AResource.Expand();
                    AResource.Collapse();
                }
            }
        }

        /// <summary>
        /// Only the GanttD resource is changed, yet the matched index must also exist in
        /// GanttDMoney.CalendarList before anything is applied. The index is stored as text in the
        /// "Calendar" property before the resource is refreshed.
        /// </summary>
        public void SetResourceCalendarColumnValue(string AResourceKey, string ACalendarName)
        {
            KS.Gantt.ResourceItem lResource = GetResourceByID(GanttD, AResourceKey);
            if (lResource != null)
            {
                int lCalIndex = -1;
                for (int lIndex = 0; lIndex < GanttD.CalendarList.Count; lIndex++)
                {
                    if (GanttD.CalendarList[lIndex].Text.Equals(ACalendarName, StringComparison.Ordinal))
                    {
                        lCalIndex = lIndex;
                        break;
                    }
                }

                if ((lCalIndex != -1) && (lCalIndex < GanttD.CalendarList.Count) && (lCalIndex < GanttDMoney.CalendarList.Count))
                {
                    lResource.CalendarKey = GanttD.CalendarList[lCalIndex].Key;

                    lResource.SetProperty("Calendar", lCalIndex.ToString());

                    RefreshResource(lResource);

                }
            }
        }

        /// <summary>
        /// Same steps as SetResourceCalendarColumnValue, but the name is matched only against
        /// GanttDMoney's list and only its resource changes.
        /// </summary>
        public void SetResourceCalendarColumnValueMoney(string AResourceKey, string ACalendarName)
        {
            KS.Gantt.ResourceItem lResource = GetResourceByID(GanttDMoney, AResourceKey);
            if (lResource != null)
            {
                int lCalIndex = -1;
                for (int lIndex = 0; lIndex < GanttDMoney.CalendarList.Count; lIndex++)
                {
                    if (GanttDMoney.CalendarList[lIndex].Text.Equals(ACalendarName, StringComparison.Ordinal))
                    {
                        lCalIndex = lIndex;
                        break;
                    }
                }

                if ((lCalIndex != -1) && (lCalIndex < GanttDMoney.CalendarList.Count))
                {
                    lResource.CalendarKey = GanttDMoney.CalendarList[lCalIndex].Key;

                    lResource.SetProperty("Calendar", lCalIndex.ToString());

                    RefreshResource(lResource);

                }
            }
        }

        /// <summary>
        /// Returns "" when the resource is not found or has no Calendar; otherwise it returns that
        /// calendar's Text.
        /// </summary>
        public string GetResourceCalendarG(KS.Gantt.Gantt AGanttD, string AResourceKey)
        {
            KS.Gantt.ResourceItem lResource = GetResourceByID(AGanttD, AResourceKey);
            if (lResource != null)
            {
                if (lResource.Calendar != null)
                {
                    return lResource.Calendar.Text;
                }
            }

            return "";
        }

        public string GetResourceCalendar(string AResourceKey)
        {
            return GetResourceCalendarG(GanttD, AResourceKey);
        }

        public string GetResourceCalendarMoney(string AResourceKey)
        {
            return GetResourceCalendarG(GanttDMoney, AResourceKey);
        }

        /// <summary>
        /// An out-of-range index, including -1, is ignored without a result. Unlike the working-day
        /// setters, -1 does not select DefaultCalendar here, and the resource is not refreshed
        /// afterwards.
        /// </summary>
        public void SetResourceCalendarG(KS.Gantt.Gantt AGanttD, string AResourceKey, int ACalIndex)
        {
            KS.Gantt.ResourceItem lResource = GetResourceByID(AGanttD, AResourceKey);
            if (lResource != null)
            {
                if ((ACalIndex >= 0) && (ACalIndex < AGanttD.CalendarList.Count))
                {
                    lResource.CalendarKey = AGanttD.CalendarList[ACalIndex].Key;
                }
            }
        }

        public void SetResourceCalendar(string AResourceKey, int ACalIndex)
        {
            SetResourceCalendarG(GanttD, AResourceKey, ACalIndex);
        }

        public void SetResourceCalendarMoney(string AResourceKey, int ACalIndex)
        {
            SetResourceCalendarG(GanttDMoney, AResourceKey, ACalIndex);
        }
    }
}
