/*
 * Checks that item properties written through the plugin's keyed setters read back through both
 * the keyed and the by-index getters, and that each write also reaches the matching item in the
 * money chart. Each test first builds its data, usually with AddPlan from the shared base, and
 * then writes and reads by item key. LookTests does the same for priority, status, item type,
 * drawing style and the icon hint text.
 */
using System;
using System.Drawing;
using System.Reflection;
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    public class PropertyTests : PluginTestBase
    {
        /// <summary>
        /// Fetches an item by key from the money chart, so a test can confirm that a write to the
        /// main chart was copied there.
        /// </summary>
        private GanttItem Money(string AKey) { return Plugin.GetItemByID(MoneyChart, AKey); }

        [Fact]
        public void TextAndNameInBothCharts()
        {
            AddPlan();
            Gantt.SetItemPropertyText("1", "Text", "Plan");
            Assert.Equal("Plan", Money("1").Text);
            // A null name is ignored, so the text stays "Check" from the line before.
            Gantt.SetItemName("3", "Check");
            Gantt.SetItemName("3", null);
            Assert.Equal("Check", Gantt.GetItemPropertyText("3", "Text"));
            // Unlike SetItemName, a null text through the property setter clears the text to an
            // empty string.
            Gantt.SetItemPropertyText("1", "Text", null);
            Assert.Equal("", Gantt.GetItemPropertyText("1", "Text"));
            // Key 9 is not in the plan, so the write is dropped and the read gives an empty string
            // rather than failing.
            Gantt.SetItemPropertyText("9", "Text", "x");
            Assert.Equal("", Gantt.GetItemPropertyText("9", "Text"));
        }

        [Fact]
        public void PercentDoneOfTaskAndGroupAverage()
        {
            AddPlan();
            // Percent is passed as text in whole percent and stored as a fraction, so "50" becomes
            // 0.5 in both charts.
            Gantt.SetItemPropertyText("4", "PercentDone", "50");
            Assert.Equal(0.5, Gantt.GetTaskPercentDone("4"));
            Assert.Equal(0.5, ((TaskItem)Money("4")).PercentDone);
            // The group reads 25, half of task 4's 50, which fits an average taken with another
            // child still at 0.
            Assert.Equal("25", Gantt.GetItemPropertyText("2", "PercentDone"));
            // Null resets the percentage to 0, and the group's value falls back to 0 with it.
            Gantt.SetItemPropertyText("4", "PercentDone", null);
            Assert.Equal(0, Gantt.GetTaskPercentDone("4"));
            Assert.Equal(0, Gantt.GetTaskPercentDone("2"));
        }

        [Fact]
        public void DatesAndFinishesSetTheEnd()
        {
            AddPlan();
            // StartDate and StartTime name the same value, and EndDate, EndTime and PlanedFinish
            // all name the end.
            Gantt.SetItemPropertyDateTime("1", "StartDate", Day0 + 1);
            Gantt.SetItemPropertyDateTime("1", "EndDate", Day0 + 6);
            Assert.Equal(Day0 + 1, Gantt.GetItemPropertyDateTime("1", "StartTime"));
            Assert.Equal(Day0 + 6, Gantt.GetItemPropertyDateTime("1", "EndDate"));
            Assert.Equal(Day0 + 6, Gantt.GetItemPropertyDateTime("1", "PlanedFinish"));
            // Writing FactEndTime moves the end date itself: EndDate goes from Day0+6 to Day0+8,
            // both in the main chart by index and in the money chart.
            Gantt.SetItemPropertyDateTime("1", "FactEndTime", Day0 + 8);
            Assert.Equal(Day0 + 8, Gantt.GetTaskPropertyDateTimeByIndex(0, "EndDate"));
            Assert.Equal(Day0 + 8, Money("1").EndDate.ToOADate());
            // A later PlanedFinish write of Day0+9 wins over the fact end.
            Gantt.SetItemPropertyDateTime("1", "PlanedFinish", Day0 + 9);
            Assert.Equal(Day0 + 9, Gantt.GetItemPropertyDateTime("1", "EndTime"));
            // Unknown property names and task indexes out of range read as 0.
            Assert.Equal(0, Gantt.GetItemPropertyDateTime("1", "Missing"));
            Assert.Equal(0, Gantt.GetTaskPropertyDateTimeByIndex(7, "EndDate"));
        }

        [Fact]
        public void BooleanAndTextPropertiesReadBack()
        {
            AddPlan();
            Gantt.SetItemPropertyBoolean("3", "Done", true);
            Assert.True(Gantt.GetItemPropertyBoolean("3", "Done"));
            // A property that was never set reads as false.
            Assert.False(Gantt.GetItemPropertyBoolean("3", "Other"));
            Assert.Equal(true, Money("3").GetProperty("Done"));
            Gantt.SetItemPropertyText("3", "Note", "urgent");
            // Task indexes skip the group, so index 3 is the Review task (key 3) and not the
            // fourth row.
            Assert.Equal("urgent", Gantt.GetTaskPropertyTextByIndex(3, "Note"));
            Assert.Equal("Review", Gantt.GetTaskPropertyTextByIndex(3, "Text"));
            // Index 9 is past the four tasks and gives an empty string.
            Assert.Equal("", Gantt.GetTaskPropertyTextByIndex(9, "Text"));
            Gantt.SetItemPropertyText("3", "Note", null);
            Assert.Equal("", Gantt.GetItemPropertyText("3", "Note"));
        }

        [Fact]
        public void GroupKeepsTaskPropertiesWithTheirTypes()
        {
            // Adding task 4 under task 2 turns 2 into a GroupItem, yet its record id and planned
            // finish from AddTask stay readable with their types: a string, and a DateTime built
            // from the OLE date.
            Gantt.AddTask("Build", Day0, Day0 + 2, "2", "r2", "");
            Gantt.AddTask("Frame", Day0, Day0 + 1, "4", "r4", "2");
            GanttItem lGroup = Plugin.GetItemByID(Chart, "2");
            Assert.IsType<GroupItem>(lGroup);
            Assert.Equal("r2", lGroup.GetProperty("recordid"));
            Assert.Equal(DateTime.FromOADate(Day0 + 2), lGroup.GetProperty("PlanedFinish"));
        }

        [Fact]
        public void PercentDoneReachesMoneyChart()
        {
            AddPlan();
            // Here the percentage is given as a number, 40, and arrives in the money chart as 0.4.
            Gantt.SetTaskPercentDone("1", 40);
            Assert.Equal(0.4, ((TaskItem)Money("1")).PercentDone);
        }
    }

    public class LookTests : PluginTestBase
    {
        [Fact]
        public void PriorityStatusAndType()
        {
            AddPlan();
            Gantt.SetPriority("1", 4);
            Gantt.SetTaskStatus("1", 3);
            Assert.Equal(4, Gantt.GetPriority("1"));
            Assert.Equal(3, Gantt.GetTaskStatus("1"));
            // Out-of-range values are not stored as given: priority 9 reads back as 2, which
            // untouched item 2 also reports, and status 9 reads back as 0.
            Gantt.SetPriority("1", 9);
            Gantt.SetTaskStatus("1", 9);
            Assert.Equal(2, Gantt.GetPriority("1"));
            Assert.Equal(0, Gantt.GetTaskStatus("1"));
            Assert.Equal(2, Gantt.GetPriority("2"));
            // Type 1 makes the item a milestone, and the change shows in the money chart.
            Gantt.SetTaskType("3", 1);
            Assert.Equal(GanttItemType.Milestone, Plugin.GetItemByID(MoneyChart, "3").ItemType);
        }

        [Fact]
        public void StyleFontAndImageInBothCharts()
        {
            AddPlan();
            // Colours use the Win32 COLORREF byte order, with red in the low byte, so 0x0000FF
            // arrives as red and 0x00FF00 as lime.
            Gantt.SetItemStyle("1", 0x0000FF, 0x00FF00, 2);
            // A font style of 1 gives bold.
            Gantt.SetItemFont("1", "Verdana", 1, 10);
            Gantt.SetImageIndex("1", 3);
            GanttItem lMoney = Plugin.GetItemByID(MoneyChart, "1");
            Assert.Equal(Color.Red.ToArgb(), lMoney.FormatStyle.BackgroundStyle.Color.ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), lMoney.FormatStyle.BorderStyle.Color.ToArgb());
            Assert.Equal(2, lMoney.FormatStyle.BorderStyle.LineWidth);
            Assert.True(lMoney.FormatStyle.ForegroundStyle.Font.Bold);
            Assert.Equal(3, lMoney.ImageIndex);
        }

        [Fact]
        public void IconsHintTellsStatusAndPriority()
        {
            AddPlan();
            Gantt.AddColumn("Icons", "", 0);
            Gantt.SetPriority("1", 4);
            // The hint builder is private, so the test reaches it through reflection and calls it
            // with the grid, the chart, the first row's item and the first task column.
            MethodInfo lHint = typeof(HdrVPluginGantt).GetMethod("GetTaskIconsHint", BindingFlags.NonPublic | BindingFlags.Instance);
            object lText = lHint.Invoke(Plugin, new object[] { Grid, Chart, Chart.ItemByRowIndex(0), Grid.TaskColumns[0] });
            // After priority 4 is set, the hint holds two lines joined by CRLF: the status text
            // first, then the priority text.
            Assert.Equal("Назначена\r\nВысокий приоритет", lText);
        }
    }
}
