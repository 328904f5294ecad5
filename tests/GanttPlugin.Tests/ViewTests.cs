/*
 * Tests find, sorting, view modes, time intervals and selection through the plugin's public
 * methods and the host's event log. Keystrokes and paints are sent to controls through base
 * helpers, and Events.Events lists the host callbacks as text, so tests check both the plugin's
 * state and what the host was told. Row contents are compared through TaskTests.RowTexts, which
 * shows the effect of filtering and view changes.
 */
using System;
using System.Windows.Forms;
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    public class FindTests : PluginTestBase
    {
        [Fact]
        public void TypingFiltersThroughHost()
        {
            AddPlan();
            TextBox lFind = Field<TextBox>("tbFindText");
            // GetFindText returns the gray text while nothing has been typed, yet after focusing,
            // the box's own Text is empty.
            Gantt.SetGrayTextFinder("Поиск");
            Assert.Equal("Поиск", Gantt.GetFindText());
            // Before anything is typed, FindByText gives key 1, the first row.
            Assert.Equal("1", Gantt.FindByText("ro"));
            Grid.Focus();
            Application.DoEvents();
            Gantt.SetFindTextFocus();
            Application.DoEvents();
            Assert.True(Gantt.IsFindTextFocused());
            Assert.Equal("", lFind.Text);
            // Typing into the box filters the rows and is reported to the host together with the
            // typed text.
            lFind.Text = "ro";
            Assert.Contains("OnFilterTextChanged(ro)", Events.Events);
            Assert.Equal("5", Gantt.FindByText(Gantt.GetFindText()));
            // The rows shrink to Roof and its group Build, and FindByText now gives 5.
            Assert.Equal(new[] { "Build", "Roof" }, TaskTests.RowTexts(Chart));
            // Null clears the filter and brings back all five rows, and FindByText then gives key
            // 1 again.
            Gantt.SetFindText(null);
            Assert.Equal("1", Gantt.FindByText(null));
            Assert.Equal(5, Chart.MaxRowIndex + 1);
        }

        [Fact]
        public void UpAndDownGoFromFindBoxToGrid()
        {
            AddPlan();
            Gantt.AddColumn("Text", "Task", 7);
            // Two Down presses from the find box end on row 1, group 2, and the selection change
            // is reported to the host.
            Key(Field<TextBox>("tbFindText"), Keys.Down);
            Key(Field<TextBox>("tbFindText"), Keys.Down);
            Assert.Equal(1, Gantt.GetSelectedRowIndex());
            Assert.Equal("2", Gantt.GetSelectedItemInDG());
            Assert.Contains("OnSelectedRowIndexChanged()", Events.Events);
        }
    }

    public class SortTests : PluginTestBase
    {
        [Fact]
        public void SortTasksByNameReordersRows()
        {
            AddPlan();
            // Mode 0 leaves AddPlan's order unchanged, so task 1 stays first and task 4 second.
            Gantt.SortTasksBy(0);
            Assert.Equal("1", Gantt.GetTaskByIndex(0));
            Assert.Equal("4", Gantt.GetTaskByIndex(1));
            Assert.Equal(new[] { "Design", "Build", "Frame", "Roof", "Review" }, TaskTests.RowTexts(Chart));
            // With Review found, mode 1 puts task 3 first, and the rows shrink to Review and
            // Build.
            Gantt.FindByText("Review");
            Gantt.SortTasksBy(1);
            Assert.Equal("3", Gantt.GetTaskByIndex(0));
            Assert.Equal(new[] { "Review", "Build" }, TaskTests.RowTexts(Chart));
        }

        [Fact]
        public void ResourcesSortByNameAscending()
        {
            Gantt.AddResource("Ben", Day0, Day0 + 1, "b");
            Gantt.AddResource("Anna", Day0, Day0 + 1, "a");
            Gantt.AddResource("Carl", Day0, Day0 + 1, "c");
            // Mode 0 sorts resources by name in ascending order: Anna, Ben, Carl.
            Gantt.SortResourcesBy(0);
            Assert.Equal("a", Gantt.GetResourceByIndex(0));
            Assert.Equal("c", Gantt.GetResourceByIndex(2));
        }
    }

    public class ViewTests : PluginTestBase
    {
        [Fact]
        public void ViewModesSwitchChartsAndRows()
        {
            AddPlan();
            Gantt.AddResource("Anna", Day0, Day0 + 30, "a");
            Gantt.AssignTask("a", "3", 8);
            // Mode 2 shows resources with their tasks, here Anna and her task Review.
            Gantt.SetViewMode(2);
            Assert.Equal(2, Gantt.GetViewMode());
            Assert.Equal(new[] { "Anna", "Review" }, TaskTests.RowTexts(Chart));
            // 9500 reads back as 3, the money chart view, which also hides the main chart.
            Gantt.SetViewMode(9500);
            Assert.Equal(3, Gantt.GetViewMode());
            Assert.True(MoneyChart.Visible);
            Assert.False(Chart.Visible);
            Gantt.SetViewMode(3);
            // Mode 3 puts the money chart in its Resources view.
            Assert.Equal(KS.Gantt.Gantt.ViewModes.Resources, MoneyChart.ViewMode);
            // Back in mode 1, the selection returns to row 0.
            Gantt.SetViewMode(1);
            Assert.Equal(1, Gantt.GetViewMode());
            Assert.Equal(0, Gantt.GetSelectedRowIndex());
            // Mode 7 is ignored and mode 1 stays, so large values are not simply clamped to 3.
            Gantt.SetViewMode(7);
            Assert.Equal(1, Gantt.GetViewMode());
        }

        [Fact]
        public void TimeIntervalAndZoomKeys()
        {
            double lStart, lEnd;
            // Interval 1 gives a 7-day range.
            Gantt.SetTimeInterval(1);
            Gantt.GetGanttDateRange(out lStart, out lEnd);
            Assert.Equal(7, lEnd - lStart, 6);
            Gantt.SetTimeInterval(9);
            // Add halves the span to 3.5 days, and two Subtracts double it twice to 14.
            Key(Chart, Keys.Add);
            Gantt.GetGanttDateRange(out lStart, out lEnd);
            Assert.Equal(3.5, lEnd - lStart, 6);
            Key(Chart, Keys.Subtract);
            Key(Chart, Keys.Subtract);
            Gantt.GetGanttDateRange(out lStart, out lEnd);
            Assert.Equal(14, lEnd - lStart, 6);
            Gantt.SetViewMode(3);
            // In the money view, interval 4 spans exactly one year from the range start.
            Gantt.SetTimeInterval(4);
            Gantt.GetGanttDateRange(out lStart, out lEnd);
            Assert.Equal(DateTime.FromOADate(lStart).AddYears(1), DateTime.FromOADate(lEnd));
        }

        [Fact]
        public void IntervalSetIsReportedOnceOnPaint()
        {
            AddPlan();
            // Painting once and then clearing the log leaves only the interval events below.
            Paint(Chart);
            Events.Events.Clear();
            // An interval change is reported on the next paint, and only once: two paints after
            // setting 1 give one event, and setting 0 gives a second.
            Gantt.SetTimeInterval(1);
            Paint(Chart);
            Paint(Chart);
            Gantt.SetTimeInterval(0);
            Paint(Chart);
            Assert.Equal(new[] { "OnDateTimeIntervalChanged(1)", "OnDateTimeIntervalChanged(0)" },
                Events.Events.FindAll(e => e.StartsWith("OnDateTimeIntervalChanged")));
        }
    }

    public class SelectionTests : PluginTestBase
    {
        [Fact]
        public void FocusItemSelectsRowAndItem()
        {
            AddPlan();
            // Focusing key 5 selects its row, 3, and makes it the only selected item.
            Gantt.SetItemFocus("5");
            Assert.Equal(3, Gantt.GetSelectedRowIndex());
            Assert.Equal("5", Gantt.GetSelectedItemInDG());
            Assert.Equal(1, Gantt.GetCountSelected());
            Assert.Equal("5", Gantt.GetSelectedItemByIndex(0));
            Assert.Equal("", Gantt.GetSelectedItemByIndex(1));
            // Item type 1 marks a task and 0 a group, as row 1 (group 2) shows.
            Assert.Equal(1, Gantt.GetSelectedItemTypeInDG());
            Gantt.SelectItemDGRow(1);
            Assert.Equal(0, Gantt.GetSelectedItemTypeInDG());
            Assert.Equal("2", Gantt.GetSelectedItemByIndex(0));
            // Key 9 is unknown, so the selection stays on row 1.
            Gantt.SetItemFocus("9");
            Assert.Equal(1, Gantt.GetSelectedRowIndex());
        }

        [Fact]
        public void GridKeysMoveSelection()
        {
            AddPlan();
            Gantt.AddColumn("Text", "Task", 7);
            Gantt.AddColumn("Start", "Start", 1);
            Gantt.SelectItemDGRow(0);
            // End goes to the last row, task 3, and Up goes back one row to task 5.
            Key(Grid, Keys.End);
            Assert.Equal("3", Gantt.GetSelectedItemInDG());
            Key(Grid, Keys.Up);
            Assert.Equal("5", Gantt.GetSelectedItemInDG());
            Key(Grid, Keys.Home);
            Assert.Equal(0, Gantt.GetSelectedRowIndex());
            // PageDown reaches row 4, the last of the five rows, and PageUp returns to row 0.
            Key(Grid, Keys.PageDown);
            Assert.Equal(4, Gantt.GetSelectedRowIndex());
            Key(Grid, Keys.PageUp);
            Assert.Equal(0, Gantt.GetSelectedRowIndex());
            // Right moves from Text to Start, and after one more Right and a Left the column is
            // Text again.
            Key(Grid, Keys.Right);
            Assert.Equal("Start", Gantt.GetSelectedColumn());
            Key(Grid, Keys.Right);
            Key(Grid, Keys.Left);
            Assert.Equal("Text", Gantt.GetSelectedColumn());
            // Column moves do not change the selected item, which is still task 1 on row 0, alone.
            Assert.Equal("1", Gantt.GetSelectedItemByIndex(0));
            Assert.Equal(1, Gantt.GetCountSelected());
        }
    }
}
