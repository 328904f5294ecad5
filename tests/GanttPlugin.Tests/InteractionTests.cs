/*
 * Drives the plug-in with simulated input by calling the controls' protected handlers, then checks
 * the data in both charts and the events the host receives. The grid tests open an editor on the
 * first row with F2 or a double click, type into the edit control and finish with Enter or Escape.
 * The host's answers to OnCanEditItem and OnItemUpdating are set through RecordingEvents. The
 * chart tests press, drag and release on bars of the main chart and read the new dates from the
 * money chart. They also right-click bars for the popup menu and paint the chart to find the
 * deadline strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    public class GridEditTests : PluginTestBase
    {
        /// <summary>
        /// Builds the plan with two columns, Text then Start, selects row 0, which is task 1, and
        /// then runs AOpen to open an editor on it.
        /// </summary>
        private void StartEdit(Action AOpen)
        {
            AddPlan();
            Gantt.AddColumn("Text", "Task", 7);
            Gantt.AddColumn("Start", "Start", 1);
            Gantt.SelectItemDGRow(0);
            AOpen();
        }

        /// <summary>
        /// Puts the text straight into the open editor and sends the key to the editor, not the
        /// grid. EditControl must be open, or the first line throws.
        /// </summary>
        private void Type(string AText, Keys AKey)
        {
            Grid.EditControl.Text = AText;
            Key(Grid.EditControl, AKey);
        }

        [Fact]
        public void EditedCellIsWrittenToBothChartsAndReported()
        {
            StartEdit(() => Key(Grid, Keys.F2));
            // Enter commits and closes the editor, so EditControl is null again.
            Type("Plan", Keys.Enter);
            Assert.Null(Grid.EditControl);
            Assert.Equal("Plan", Gantt.GetItemPropertyText("1", "Text"));
            Assert.Equal("Plan", Plugin.GetItemByID(MoneyChart, "1").Text);
            // Only the edit events are compared, in order: the permission check, the update with
            // the new value, then the report with item type 0.
            Assert.Equal(new[] { "OnCanEditItem(1,Text)", "OnItemUpdating(1,Text,Plan)", "OnItemUpdated(1,0,Text)" },
                Events.Events.FindAll(e => e.StartsWith("OnCanEdit") || e.StartsWith("OnItemUpd")));
        }

        [Fact]
        public void PropertyCellKeepsItsType()
        {
            // Column 1 is Start; a double click opens the editor there, as F2 does on Text.
            StartEdit(() => { Grid.SelectedColumnIndex = 1; Raise(Grid, "OnDoubleClick", EventArgs.Empty); });
            Type("2026.12.20", Keys.Enter);
            // The typed text is stored in the money chart as a DateTime, not as a string.
            Assert.Equal(new DateTime(2026, 12, 20), Plugin.GetItemByID(MoneyChart, "1").GetProperty("Start"));
            Assert.Contains("OnItemUpdated(1,0,Start)", Events.Events);
        }

        [Fact]
        public void RefusedOrDroppedEditsChangeNothing()
        {
            // With OnCanEditItem answering false, F2 opens no editor.
            Events.CanEdit = false;
            StartEdit(() => Key(Grid, Keys.F2));
            Assert.Null(Grid.EditControl);
            Events.CanEdit = true;
            // OnItemUpdating now returns true, which refuses the change, so the Enter below closes
            // the editor without writing.
            Events.CancelUpdate = true;
            Key(Grid, Keys.F2);
            Type("Plan", Keys.Enter);
            Key(Grid, Keys.F2);
            // Escape drops the second edit.
            Type("Other", Keys.Escape);
            Assert.Null(Grid.EditControl);
            // Task 1 keeps its name from AddPlan.
            Assert.Equal("Design", Gantt.GetItemPropertyText("1", "Text"));
            Assert.DoesNotContain(Events.Events, e => e.StartsWith("OnItemUpdated"));
        }

        [Fact]
        public void ClickSelectsRowAndColumn()
        {
            StartEdit(() => { });
            // Third row (index 2) below the header, 3 pixels in; 150 pixels past the task indent
            // falls in the Start column, as the assertion below expects.
            Point lCell = new Point(Grid.TaskIndent + 150, Chart.HeaderManager.Height + 2 * Chart.RowHeight + 3);
            Raise(Grid, "OnMouseDown", Mouse(lCell));
            Raise(Grid, "OnMouseUp", Mouse(lCell));
            Assert.Equal(2, Gantt.GetSelectedRowIndex());
            Assert.Equal("Start", Gantt.GetSelectedColumn());
            // Row 2 in the task list 1, 4, 5, 3 is task 4.
            Assert.Equal("4", Gantt.GetSelectedItemByIndex(0));
            // Header flag False: the click was in a data row.
            Assert.Contains("OnDataGridMouseUp(1,False)", Events.Events);
        }
    }

    public class ChartMouseTests : PluginTestBase
    {
        /// <summary>
        /// Take the chart as an argument so a test can drag on Chart and then read the dates from
        /// MoneyChart.
        /// </summary>
        private DateTime Start(Gantt AChart, string AKey) { return Plugin.GetItemByID(AChart, AKey).StartDate; }
        private DateTime End(Gantt AChart, string AKey) { return Plugin.GetItemByID(AChart, AKey).EndDate; }

        /// <summary>
        /// Presses on the bar of the task at AGrip pixels from its left end (negative: from its
        /// right end) and drags two days to the right.
        /// </summary>
        private void Drag(string AKey, int AGrip)
        {
            Rectangle lBar = Plugin.GetItemByID(Chart, AKey).Bounds;
            // A negative grip counts back from the right end, so -1 presses one pixel inside it.
            // The press is at the bar's vertical middle.
            Point lFrom = new Point(AGrip >= 0 ? lBar.Left + AGrip : lBar.Right + AGrip, lBar.Top + lBar.Height / 2);
            // Pixels for two days on Chart's time scale: a width of 700 over 35 days gives 2 * 700
            // / 35 = 40.
            int lTwoDays = (int)Math.Round(2 * Chart.Width / (Chart.EndDate - Chart.StartDate).TotalDays);
            Raise(Chart, "OnMouseDown", Mouse(lFrom));
            // Moves half way and then the full distance, and releases at the end point.
            Raise(Chart, "OnMouseMove", Mouse(new Point(lFrom.X + lTwoDays / 2, lFrom.Y)));
            Raise(Chart, "OnMouseMove", Mouse(new Point(lFrom.X + lTwoDays, lFrom.Y)));
            Raise(Chart, "OnMouseUp", Mouse(new Point(lFrom.X + lTwoDays, lFrom.Y)));
        }

        [Fact]
        public void MovingBarMovesBothChartsAndTellsHost()
        {
            AddPlan();
            DateTime lStart = Start(Chart, "1"), lEnd = End(Chart, "1");
            Drag("1", 5);
            // Read from the money chart: dragging on Chart moved the same task there, by two days
            // at both ends.
            Assert.Equal(lStart.AddDays(2), Start(MoneyChart, "1"));
            Assert.Equal(lEnd.AddDays(2), End(MoneyChart, "1"));
            // The host sees the press, the selection, the permission to move, one update per date,
            // the mouse-edit report and the release. Date-range and row-selection events are
            // filtered out.
            Assert.Equal(new[] { "OnDiagramMouseDown()", "OnDiagramTaskSelected(1)", "OnDiagramSelectionChanged()", "OnCanMovingItems()",
                "OnItemUpdated(1,0,StartDate)", "OnItemUpdated(1,0,EndDate)", "OnSomeItemsMouseEdited()", "OnDiagramMouseUp(1)" },
                Events.Events.FindAll(e => !e.StartsWith("OnDateTime") && !e.StartsWith("OnSelectedRow")));
        }

        [Fact]
        public void ResizingBarEndMovesOnlyTheEnd()
        {
            AddPlan();
            DateTime lStart = Start(Chart, "3"), lEnd = End(Chart, "3");
            // Grip -1 presses at the right end, which resizes rather than moves.
            Drag("3", -1);
            // The start stays and only the end moves two days.
            Assert.Equal(lStart, Start(MoneyChart, "3"));
            Assert.Equal(lEnd.AddDays(2), End(MoneyChart, "3"));
            Assert.Contains("OnCanResizingItems()", Events.Events);
            Assert.Contains("OnSomeItemsMouseEdited()", Events.Events);
        }

        [Fact]
        public void RefusedDragsChangeNothing()
        {
            AddPlan();
            // With both answers false, neither the move nor the resize changes the dates.
            Events.CanMove = false;
            Events.CanResize = false;
            DateTime lStart = Start(Chart, "3"), lEnd = End(Chart, "3");
            Drag("3", 5);
            Drag("3", -1);
            Assert.Equal(lStart, Start(Chart, "3"));
            Assert.Equal(lEnd, End(Chart, "3"));
            Assert.DoesNotContain("OnSomeItemsMouseEdited()", Events.Events);
        }

        [Fact]
        public void RightClickOnBarAsksForMenuAndSelects()
        {
            AddPlan();
            Gantt.SetViewMode(9500);
            Rectangle lBar = Plugin.GetItemByID(MoneyChart, "4").Bounds;
            // A right-button press on task 4's bar in the money chart asks the host for a menu
            // with the money flag True, then selects the task.
            Raise(MoneyChart, "OnMouseDown", Mouse(new Point(lBar.Left + 3, lBar.Top + 3), MouseButtons.Right));
            Assert.Equal(new[] { "OnPopupMenuGanntItem(True,4)", "OnDiagramTaskSelected(4)", "OnDiagramSelectionChanged()" },
                Events.Events.FindAll(e => !e.StartsWith("OnDateTime")));
            // The selected item's ind property holds its key.
            Assert.Equal("4", MoneyChart.SelectedItems[0].GetProperty("ind"));
            // A task added with a null key and no parent; it is the last entry in each chart's
            // Tasks.
            Gantt.AddTask("Note", Day0, Day0 + 1, null, "", "");
            foreach (Gantt lChart in new[] { Chart, MoneyChart })
            {
                lBar = lChart.Tasks[lChart.Tasks.Count - 1].Bounds;
                Raise(lChart, "OnMouseDown", Mouse(new Point(lBar.Left + 3, lBar.Top + 3), MouseButtons.Right));
            }
            // Only the popup for task 4 was recorded: right-clicking the keyless task on either
            // chart asks for no menu.
            Assert.Single(Events.Events.FindAll(e => e.StartsWith("OnPopupMenu")));
        }

        [Fact]
        public void OverdueTaskGetsDeadlineStrip()
        {
            AddPlan();
            // The test expects this value to paint as Color.Red.
            Gantt.SetDeadlinedColor(0x0000FF);
            Gantt.BeginUpdate();
            // Task 3 was planned to end at Day0 + 12, so a fact end at Day0 + 14 makes it overdue.
            Gantt.SetItemPropertyDateTime("3", "FactEndTime", Day0 + 14);
            Gantt.EndUpdate();
            Bitmap lChart = Paint(Chart);
            Rectangle lBar = Plugin.GetItemByID(Chart, "3").Bounds;
            int lMiddle = lBar.Top + lBar.Height / 2;
            // The strip is expected near the bar's right end but not at its left end, both sampled
            // at the bar's vertical middle.
            Assert.Equal(Color.Red.ToArgb(), lChart.GetPixel(lBar.Right - 3, lMiddle).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), lChart.GetPixel(lBar.Left + 3, lMiddle).ToArgb());
        }
    }
}
