/*
 * Covers the plugin's start state, its layout and the task list. StartTests checks what the host
 * shows after setup, that Clear and Init keep the default calendar, that EndUpdate fits the date
 * range to the plan, and how the splitter, the host width and the warning label size the grid and
 * chart. TaskTests uses AddPlan's four tasks and one group to check parent keys, row order in both
 * charts, layout held back inside BeginUpdate, and deletion by key or by record id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    public class StartTests : PluginTestBase
    {
        [Fact]
        public void HostShowsPluginWithAllDaysWorkingAfterInit()
        {
            // After setup the find box, grid, chart and splitter panel are all shown.
            Assert.True(Field<TextBox>("tbFindText").Visible && Grid.Visible && Chart.Visible && Field<Panel>("panelSplitter").Visible);
            // The default calendar starts with every day of the week working and one hour range
            // per day.
            for (int lDay = 0; lDay < 7; lDay++)
            {
                Assert.True(Gantt.IsWorkDayInCalendar(0, lDay));
                Assert.Equal(1, Gantt.GetWorkingHourListCount(0, lDay));
            }
            // Calling Init again does not add a second range.
            Gantt.Init();
            Assert.Equal(1, Gantt.GetWorkingHourListCount(0, 3));
        }

        [Fact]
        public void ClearEmptiesBothCharts()
        {
            AddPlan();
            Gantt.AddResource("Anna", Day0, Day0 + 1, "a");
            Gantt.Clear();
            Assert.Equal(0, Gantt.GetTasksCount());
            Assert.Equal(0, Gantt.GetResourceCount());
            // Clear empties the money chart as well, but the default calendar stays, so one
            // calendar remains.
            Assert.Empty(MoneyChart.Tasks);
            Assert.Equal(1, Gantt.GetCalendarCount());
        }

        [Fact]
        public void EndUpdateFitsRangeToPlan()
        {
            // EndUpdate fits the range to the plan, so the span covers Day0+100 to Day0+104 and is
            // under 10 days in all.
            Gantt.BeginUpdate();
            Gantt.AddTask("Design", Day0 + 100, Day0 + 104, "1", "r1", "");
            Gantt.EndUpdate();
            double lStart, lEnd;
            Gantt.GetGanttDateRange(out lStart, out lEnd);
            Assert.True(lStart <= Day0 + 100 && lEnd >= Day0 + 104 && lEnd - lStart < 10);
            Gantt.RepaintGantt();
            Gantt.RefreshAll();
        }

        [Fact]
        public void DraggingSplitterResizesGridAndChart()
        {
            Panel lSplitter = Field<Panel>("panelSplitter");
            int lLeft = lSplitter.Left;
            // Pressing at x=2 and moving to x=52 centres the splitter on the cursor, so its left
            // edge moves by 52 minus half its width. The grid then ends at the splitter and the
            // chart starts at its right edge.
            Raise(lSplitter, "OnMouseDown", Mouse(new Point(2, 10)));
            Raise(lSplitter, "OnMouseMove", Mouse(new Point(52, 10)));
            Assert.Equal(lLeft + 52 - lSplitter.Width / 2, lSplitter.Left);
            Assert.Equal(lSplitter.Left, Grid.Width);
            Assert.Equal(lSplitter.Right, Chart.Left);
        }

        [Fact]
        public void WiderHostWidensChart()
        {
            Host.Width += 1;
            // DoEvents lets the resize layout run before the chart's right edge is compared with
            // the panel width.
            Application.DoEvents();
            Assert.Equal(Field<Panel>("panelGantt").Width, Chart.Right);
        }

        [Fact]
        public void WarningMessageShowsAboveChart()
        {
            Label lWarning = Field<Label>("labelDiagramWarning");
            int lHeight = Field<Panel>("panelGantt").Height;
            // Showing the warning takes the label's height off the chart, and hiding it gives that
            // height back.
            Gantt.SetDiagramWarningMessage("Plan is late", true);
            Assert.True(lWarning.Visible);
            Assert.Equal("Plan is late", lWarning.Text);
            Assert.Equal(lHeight - lWarning.Height, Chart.Height);
            Gantt.SetDiagramWarningMessage("", false);
            Assert.False(lWarning.Visible);
            Assert.Equal(lHeight, Chart.Height);
        }
    }

    public class TaskTests : PluginTestBase
    {
        [Fact]
        public void AddTaskUnderTaskTurnsParentIntoGroup()
        {
            AddPlan();
            // The count covers tasks only: there are five rows, but group 2 is not counted.
            Assert.Equal(4, Gantt.GetTasksCount());
            Assert.True(Gantt.IsItemExists("2"));
            Assert.Equal("2", Gantt.GetItemParentKey("4"));
            Assert.Equal("", Gantt.GetItemParentKey("1"));
            // Adding task 4 under task 2 turned row 1 into a GroupItem.
            Assert.IsType<GroupItem>(Chart.ItemByRowIndex(1));
            Assert.Equal(new[] { "Design", "Build", "Frame", "Roof", "Review" }, RowTexts(Chart));
            // The money chart holds the same rows in the same order.
            Assert.Equal(RowTexts(Chart), RowTexts(MoneyChart));
            Assert.Equal(new DateTime(2026, 12, 18), Chart.ItemByRowIndex(1).StartDate);
            Assert.Equal(new DateTime(2026, 12, 24), Chart.ItemByRowIndex(1).EndDate);
        }

        [Fact]
        public void SubtaskKeepsTheUpdateOpen()
        {
            // Inside the update, item bounds stay empty. Adding a subtask, which turns its parent
            // into a group, must not end the update early, so only EndUpdate lays out item 3.
            Gantt.BeginUpdate();
            Gantt.AddTask("Build", Day0, Day0 + 4, "2", "r2", "");
            Gantt.AddTask("Frame", Day0, Day0 + 2, "4", "r4", "2");
            Gantt.AddTask("Review", Day0 + 4, Day0 + 6, "3", "r3", "");
            Assert.Equal(Rectangle.Empty, Plugin.GetItemByID(Chart, "3").Bounds);
            Gantt.EndUpdate();
            Assert.NotEqual(Rectangle.Empty, Plugin.GetItemByID(Chart, "3").Bounds);
        }

        [Fact]
        public void DeleteByKeyAndByRecordIdInBothCharts()
        {
            AddPlan();
            Gantt.DeleteItem("1");
            // Items can be deleted by record id, and R5 removes item 5. Unknown keys and record
            // ids are ignored.
            Gantt.DeleteItemByRecordID("R5");
            Gantt.DeleteItem("unknown");
            Gantt.DeleteItemByRecordID("unknown");
            Assert.False(Gantt.IsItemExists("1"));
            Assert.False(Gantt.IsItemExists("5"));
            Assert.Equal(new[] { "Build", "Frame", "Review" }, RowTexts(MoneyChart));
        }

        [Fact]
        public void TaskByIndexAndUnknownKeys()
        {
            AddPlan();
            // Task indexes skip the group: index 0 is task 1, and index 1 is task 4 rather than
            // group 2.
            Assert.Equal("4", Gantt.GetTaskByIndex(1));
            // Indexes 4 and -1 fall outside the four tasks and give empty strings.
            Assert.Equal("", Gantt.GetTaskByIndex(4));
            Assert.Equal("", Gantt.GetTaskByIndex(-1));
            // Empty and null keys never match an item.
            Assert.False(Gantt.IsItemExists(""));
            Assert.False(Gantt.IsItemExists(null));
            Assert.Equal("", Gantt.GetItemParentKey("9"));
        }

        /// <summary>
        /// Reads the text of each row from 0 to MaxRowIndex, so the array holds MaxRowIndex + 1
        /// entries in row order. After filtering it holds only the rows still shown, which
        /// FindTests relies on.
        /// </summary>
        internal static string[] RowTexts(Gantt AChart)
        {
            string[] lTexts = new string[AChart.MaxRowIndex + 1];
            for (int i = 0; i < lTexts.Length; i++)
                lTexts[i] = AChart.ItemByRowIndex(i).Text;
            return lTexts;
        }
    }
}
