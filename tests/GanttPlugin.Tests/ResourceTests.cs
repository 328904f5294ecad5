/*
 * Exercises resources, task assignments and calendars through the plugin. The money chart is a
 * separate store with its own Money-suffixed methods, so resources and money resources are
 * counted, listed and costed apart. Cost tests multiply assigned hours or units by a per-hour
 * rate. Calendars are addressed by index, with the default calendar at index 0 and new ones
 * appended after it, and tasks and resources refer to them by index or by name.
 */
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    public class ResourceTests : PluginTestBase
    {
        [Fact]
        public void ResourceNamePropertiesTypeAndSkills()
        {
            Gantt.AddResource("Anna", Day0, Day0 + 30, "a");
            Gantt.SetResourcePropertyText("a", "Role", "Lead");
            // Null clears a resource property to an empty string, as the Mail read below confirms.
            Gantt.SetResourcePropertyText("a", "Mail", null);
            // The "Resource" property holds the resource's name, so this renames Anna to Ann.
            Gantt.SetResourcePropertyText("a", "Resource", "Ann");
            // Type codes map to ResourceTypes: 2 here gives Material, while the money test maps 1
            // to Cost.
            Gantt.SetResourceType("a", 2);
            // Each skill carries a productivity factor, 0.8 here, kept on the resource's Skills
            // list.
            Gantt.AddSkill("a", "welding", 0.8, "Weld");
            ResourceItem lAnna = Plugin.GetResourceByID(Chart, "a");
            Assert.Equal("Ann", Gantt.GetResourceName("a"));
            Assert.Equal("Lead", lAnna.Role);
            Assert.Equal("", Gantt.GetResourcePropertyText("a", "Mail"));
            Assert.Equal(ResourceTypes.Material, lAnna.ResourceType);
            Assert.Equal(0.8, lAnna.Skills[0].Productivity);
            Assert.Equal(1, Gantt.GetResourceCount());
            // Index 1 is past the single resource and gives an empty string, and so does the name
            // lookup for the unknown key b.
            Assert.Equal("a", Gantt.GetResourceByIndex(0));
            Assert.Equal("", Gantt.GetResourceByIndex(1));
            Assert.Equal("", Gantt.GetResourceName("b"));
            // Money resources are counted separately, so adding a resource to the main chart
            // leaves this count at 0.
            Assert.Equal(0, Gantt.GetResourceMoneyCount());
        }

        [Fact]
        public void MoneyResourcesAddReadAndDelete()
        {
            Gantt.AddResourceMoney("Budget", Day0, Day0 + 30, "m");
            // For money resources the name lives in the "Text" property rather than in "Resource".
            Gantt.SetResourcePropertyTextMoney("m", "Text", "Funds");
            Gantt.SetResourceTypeMoney("m", 1);
            Assert.Equal("Funds", Gantt.GetResourceNameMoney("m"));
            Assert.Equal("Funds", Gantt.GetResourcePropertyTextMoney("m", "Text"));
            Assert.Equal(ResourceTypes.Cost, Plugin.GetResourceByID(MoneyChart, "m").ResourceType);
            Assert.Equal("m", Gantt.GetResourceMoneyByIndex(0));
            // Deleting by key removes the money resource and brings the count back to 0.
            Gantt.DeleteResourceMoney("m");
            Assert.Equal(0, Gantt.GetResourceMoneyCount());
        }

        [Fact]
        public void FocusedResourceIsSelectedInResourceView()
        {
            AddPlan();
            Gantt.AddResource("Anna", Day0, Day0 + 30, "a");
            Gantt.AddResource("Ben", Day0, Day0 + 30, "b");
            Gantt.AssignTask("a", "1", 8);
            // View mode 2 lists each resource followed by its assigned tasks.
            Gantt.SetViewMode(2);
            Gantt.SetResourceFocus("b");
            Assert.Equal("b", Gantt.GetSelectedResource());
            // Anna sits at row 0 and her task 1 at row 1, so Ben lands on row 2.
            Assert.Equal(2, Gantt.GetSelectedRowIndex());
            // Row 1 is a task row, so no resource is selected and the getter returns an empty
            // string.
            Gantt.SelectItemDGRow(1);
            Assert.Equal("", Gantt.GetSelectedResource());
            // Refreshing Anna leaves her row expanded.
            Gantt.RefreshResource("a");
            Assert.True(Plugin.GetResourceByID(Chart, "a").IsExpanded);
        }
    }

    public class AssignmentTests : PluginTestBase
    {
        [Fact]
        public void AssignedHoursGiveProjectCost()
        {
            AddPlan();
            Gantt.AddResource("Anna", Day0, Day0 + 30, "a");
            Gantt.AddResource("Ben", Day0, Day0 + 30, "b");
            // Hours belong to each assignment: Anna has 16 on task 1 and 4 on task 3.
            Gantt.AssignTask("a", "1", 16);
            Gantt.AssignTask("a", "3", 4);
            Gantt.AssignTask("b", "1", 2);
            // Key 2 is the group made by AddPlan, and Ben's cost below shows that this assignment
            // adds nothing.
            Gantt.AssignTask("b", "2", 2);
            Gantt.SetResourceCostPerHour("a", 25);
            Gantt.SetResourceCostPerHour("b", 10);
            Assert.Equal(2, Gantt.GetAssignedTaskCount("a"));
            Assert.Equal(2, Gantt.GetResourceTaskCount("a"));
            // Anna's tasks are listed by index: index 1 is task 3, and index 2 is past the end.
            Assert.Equal("3", Gantt.GetResourceTaskByIndex("a", 1));
            Assert.Equal("", Gantt.GetResourceTaskByIndex("a", 2));
            // An empty key totals all resources: Anna's 16*25 + 4*25 = 500 plus Ben's 2*10 = 20
            // gives 520.
            Assert.Equal(520, Gantt.GetCostProject(""));
            Assert.Equal(20, Gantt.GetCostProject("b"));
            // An unknown resource costs 0 and has no assigned tasks.
            Assert.Equal(0, Gantt.GetCostProject("x"));
            Assert.Equal(0, Gantt.GetAssignedTaskCount("x"));
        }

        [Fact]
        public void MoneyAssignmentsReadAndClear()
        {
            AddPlan();
            Gantt.AddResourceMoney("Budget", Day0, Day0 + 30, "m");
            Gantt.AssignTaskMoney("m", "3", 100);
            Gantt.AssignTaskMoney("m", "1", 40);
            Gantt.SetResourceCostPerHourMoney("m", 2);
            double lUnit;
            // Index 1 yields task 3 even though task 3 was assigned first, so the list does not
            // follow assignment order; the out value carries its 100 units.
            Assert.Equal("3", Gantt.GetAssignedTaskByIndexMoney("m", 1, out lUnit));
            Assert.Equal(100, lUnit);
            // Past the end, the key is empty and the units are reset to 0.
            Assert.Equal("", Gantt.GetAssignedTaskByIndexMoney("m", 2, out lUnit));
            Assert.Equal(0, lUnit);
            // Null and the resource's own key give the same total: (100 + 40) units at 2 each is
            // 280.
            Assert.Equal(280, Gantt.GetCostProjectMoney(null));
            Assert.Equal(280, Gantt.GetCostProjectMoney("m"));
            // The main-chart count does not see money assignments.
            Assert.Equal(0, Gantt.GetAssignedTaskCount("m"));
            // Clearing removes every assignment of m, so its count and the total both drop to 0.
            Gantt.ClearAssignedTasksMoney("m");
            Assert.Equal(0, Gantt.GetAssignedTaskCountMoney("m"));
            Assert.Equal(0, Gantt.GetCostProjectMoney(""));
        }
    }

    public class CalendarTests : PluginTestBase
    {
        [Fact]
        public void AddFindNameAndDelete()
        {
            // A new calendar is appended after the default one, so the first added gets index 1
            // and the count becomes 2.
            Assert.Equal(1, Gantt.AddCalendar("Short", "four days"));
            Assert.Equal(2, Gantt.GetCalendarCount());
            Assert.Equal("Short", Gantt.GetCalendarName(1));
            // Index 2 is past the end and gives an empty name.
            Assert.Equal("", Gantt.GetCalendarName(2));
            Assert.Equal(1, Gantt.FindCalendarByName("Short"));
            // Name lookup is case sensitive, so "short" is not found and gives -1.
            Assert.Equal(-1, Gantt.FindCalendarByName("short"));
            // Deleting index 0 and then index 1 leaves one calendar, so only one of the two calls
            // removes anything.
            Gantt.DeleteCalendar(0);
            Gantt.DeleteCalendar(1);
            Assert.Equal(1, Gantt.GetCalendarCount());
        }

        [Fact]
        public void WorkingDaysAndHours()
        {
            Gantt.AddCalendar("Short", "");
            // A calendar added with an empty description starts with day 1 not working and with no
            // hour ranges.
            Assert.False(Gantt.IsWorkDayInCalendar(1, 1));
            Assert.Equal(0, Gantt.GetWorkingHourListCount(1, 1));
            Assert.True(Gantt.SetWorkDayInCalendar(1, 1, true));
            Assert.True(Gantt.IsWorkDayInCalendar(1, 1));
            Assert.True(Gantt.SetWorkingHourInDayOfCalendar(1, 1, 0, 8, 12));
            // Slot index 5 is past the end, so the 13 to 17 range is appended as slot 1.
            Assert.True(Gantt.SetWorkingHourInDayOfCalendar(1, 1, 5, 13, 17));
            // A range whose start equals its end, 9 to 9, is refused and the setter returns false.
            Assert.False(Gantt.SetWorkingHourInDayOfCalendar(1, 1, 0, 9, 9));
            double lStart, lEnd;
            Assert.True(Gantt.GetWorkingHourInDayOfCalendar(1, 1, 1, out lStart, out lEnd));
            Assert.Equal(13, lStart);
            Assert.Equal(17, lEnd);
            Assert.Equal(2, Gantt.GetWorkingHourListCount(1, 1));
            // Slot 2 does not exist, so the getter returns false.
            Assert.False(Gantt.GetWorkingHourInDayOfCalendar(1, 1, 2, out lStart, out lEnd));
            Assert.True(Gantt.SetWorkDayInCalendar(1, 1, false));
            Assert.False(Gantt.IsWorkDayInCalendar(1, 1));
            // Calendar index -1 reaches the default calendar, as the read of calendar 0 just after
            // shows.
            Assert.True(Gantt.SetWorkDayInCalendar(-1, 0, false));
            Assert.False(Gantt.IsWorkDayInCalendar(0, 0));
            // The default calendar's day 0 starts with one range, and appending through -1 brings
            // it to 2.
            Assert.True(Gantt.SetWorkingHourInDayOfCalendar(-1, 0, 3, 1, 2));
            Assert.Equal(2, Gantt.GetWorkingHourListCount(0, 0));
            // Calendar 5 does not exist: the setter returns false and the hour count is -1.
            Assert.False(Gantt.SetWorkDayInCalendar(5, 1, true));
            Assert.Equal(-1, Gantt.GetWorkingHourListCount(5, 1));
        }

        [Fact]
        public void ExceptionsAddAndClearInBothCharts()
        {
            Gantt.AddCalendarException(0, Day0, false);
            // Calendar 3 does not exist, so this exception is dropped and only the first one is
            // stored.
            Gantt.AddCalendarException(3, Day0, false);
            // An exception added to calendar 0 is copied into the money chart's calendar 0.
            Assert.False(MoneyChart.CalendarList[0].Exceptions[0].IsWorkingDay);
            Assert.Single(Chart.DefaultCalendar.Exceptions);
            // Index -1 clears the exceptions in both charts.
            Gantt.ClearCalendarExceptions(-1);
            Assert.Empty(Chart.CalendarList[0].Exceptions);
            Assert.Empty(MoneyChart.CalendarList[0].Exceptions);
        }

        [Fact]
        public void TaskAndResourceCalendars()
        {
            AddPlan();
            Gantt.AddResource("Anna", Day0, Day0 + 30, "a");
            Gantt.AddResourceMoney("Budget", Day0, Day0 + 30, "m");
            Gantt.AddCalendar("Short", "");
            // A task without its own calendar reports an empty name.
            Assert.Equal("", Gantt.GetTaskCalendar("1"));
            Gantt.SetTaskCalendar("1", 1);
            // The column setter takes a calendar name, and the task's Calendar property then
            // stores the index as text, "1".
            Gantt.SetTaskCalendarColumnValue("3", "Short");
            // "None" leaves the task without a calendar, so its name reads as empty.
            Gantt.SetTaskCalendarColumnValue("4", "None");
            Assert.Equal("Short", Gantt.GetTaskCalendar("1"));
            Assert.Equal("Short", Gantt.GetTaskCalendar("3"));
            Assert.Equal("1", Gantt.GetItemPropertyText("3", "Calendar"));
            Assert.Equal("", Gantt.GetTaskCalendar("4"));
            Gantt.SetResourceCalendarColumnValue("a", "Short");
            Assert.Equal("Short", Gantt.GetResourceCalendar("a"));
            // Index 0, the default calendar, reads back as an empty name, the same as a task with
            // no calendar.
            Gantt.SetResourceCalendar("a", 0);
            Assert.Equal("", Gantt.GetResourceCalendar("a"));
            Gantt.SetResourceCalendarMoney("m", 1);
            Assert.Equal("Short", Gantt.GetResourceCalendarMoney("m"));
            // For a money resource, "None" does not clear a calendar set by index, so it still
            // reads "Short".
            Gantt.SetResourceCalendarColumnValueMoney("m", "None");
            Assert.Equal("Short", Gantt.GetResourceCalendarMoney("m"));
        }
    }
}
