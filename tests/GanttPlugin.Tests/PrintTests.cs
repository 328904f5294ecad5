/*
 * Prints through the plug-in's private PrintDocument with a PreviewPrintController, so each job
 * gives back its pages as images that the tests count and sample for dark pixels. SetPrintParams
 * sets up each job. The tests check the page count for a given number of tasks, columns and date
 * range, that marked areas of a page have ink, and that the chart's date range is unchanged after
 * printing. Two tests show modal dialogs and answer them from Windows Forms timers, whose ticks
 * run inside the dialogs' message loops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GanttPlugin.Tests
{
    /// <summary>
    /// Printing through the plug-in's own document, on the CUPS PDF printer, into page bitmaps.
    /// </summary>
    public class PrintTests : PluginTestBase
    {
        /// <summary>
        /// Swapping only its controller keeps the plug-in's own print handlers in play.
        /// </summary>
        private PrintDocument Document { get { return Field<PrintDocument>("printGanttDocument"); } }

        /// <summary>
        /// Adds the Text and StartDate columns, then ACount tasks keyed from 0 upward, in one
        /// update. Task i starts at Day0 + i and lasts three days.
        /// </summary>
        private void AddTasks(int ACount)
        {
            Gantt.AddColumn("Text", "Task", 7);
            Gantt.AddColumn("StartDate", "Start", 1);
            Gantt.BeginUpdate();
            for (int i = 0; i < ACount; i++)
                Gantt.AddTask("Task " + i, Day0 + i, Day0 + i + 3, i.ToString(), "", "");
            Gantt.EndUpdate();
        }

        /// <summary>
        /// Swaps in a PreviewPrintController so Print renders into memory instead of a printer. It
        /// then puts the previous controller back and returns one entry per page.
        /// </summary>
        private PreviewPageInfo[] Print()
        {
            PrintController lOld = Document.PrintController;
            PreviewPrintController lController = new PreviewPrintController();
            Document.PrintController = lController;
            Document.Print();
            Document.PrintController = lOld;
            return lController.GetPreviewPageInfo();
        }

        /// <summary>
        /// Counts pixels with brightness under 0.4 in AArea, reading them one by one with GetPixel;
        /// the page image is cast to Bitmap.
        /// </summary>
        private static int DarkPixels(Image APage, Rectangle AArea)
        {
            Bitmap lPage = (Bitmap)APage;
            int lDark = 0;
            for (int x = AArea.Left; x < AArea.Right; x++)
                for (int y = AArea.Top; y < AArea.Bottom; y++)
                    if (lPage.GetPixel(x, y).GetBrightness() < 0.4)
                        lDark++;
            return lDark;
        }

        /// <summary>
        /// Where the first header line starts, inside the page's default margins.
        /// </summary>
        private static Rectangle HeaderLine
        {
            get { return new Rectangle(105, 101, 60, 10); }
        }

        [Fact]
        public void WholeChartOnOnePageUnderHeaderLines()
        {
            AddTasks(5);
            // The two prints differ only in the ninth argument. The first gives the baseline ink
            // in HeaderLine; the second must add more than 20 dark pixels there and still fit on
            // one page.
            Gantt.SetPrintParams(false, false, 100, 0, 0, "", false, false, false, "Project X", "", "", true);
            int lPlain = DarkPixels(Print().Single().Image, HeaderLine);
            Gantt.SetPrintParams(false, false, 100, 0, 0, "", false, false, true, "Project X", "", "", true);
            PreviewPageInfo[] lPages = Print();
            Assert.Single(lPages);
            Assert.True(DarkPixels(lPages[0].Image, HeaderLine) > lPlain + 20);
            // Printing leaves the picture box hidden.
            Assert.False(Field<PictureBox>("pbGanttPicture").Visible);
        }

        [Fact]
        public void TableAndChartOverSeveralNumberedPages()
        {
            AddTasks(80);
            // Eighty tasks do not fit on one page; three pages are expected.
            Gantt.SetPrintParams(true, true, 100, 0, 0, "", true, true, true, "Project X", "", "", false);
            PreviewPageInfo[] lPages = Print();
            Assert.Equal(3, lPages.Length);
            Rectangle lMargins = new Rectangle(100, 100, 627, 969);
            // The page-number box is 12 by 14 pixels in the bottom-right corner inside the
            // margins. It starts at x 715 and y 1055, since 100 + 627 = 727 and 100 + 969 = 1069.
            Rectangle lNumber = new Rectangle(lMargins.Right - 12, lMargins.Bottom - 14, 12, 14);
            // Checked on the second page.
            Assert.True(DarkPixels(lPages[1].Image, lNumber) > 5);
        }

        [Fact]
        public void DateRangeStartsThePrintedChart()
        {
            AddTasks(40);
            double lStart, lEnd;
            // The chart's date range before printing, compared with the range after it.
            Gantt.GetGanttDateRange(out lStart, out lEnd);
            List<DateTime> lPainted = new List<DateTime>();
            // Records the chart's start date at every paint, so the first entry shows where the
            // printed chart began.
            Chart.Paint += (s, e) => lPainted.Add(Chart.StartDate);
            // The requested range starts half way into day Day0 + 10, and the expected first
            // painted start is that whole day.
            Gantt.SetPrintParams(false, false, 100, Day0 + 10.5, Day0 + 20, "", true, false, true, "Project X", "", "", false);
            Assert.Equal(2, Print().Length);
            Assert.Equal(new DateTime(2026, 12, 24), lPainted[0]);
            double lStartAfter, lEndAfter;
            Gantt.GetGanttDateRange(out lStartAfter, out lEndAfter);
            // Printing puts the chart's own range back.
            Assert.Equal(lStart, lStartAfter);
            Assert.Equal(lEnd, lEndAfter);
        }

        [Fact]
        public void TimelinePagesFollowTheLastTask()
        {
            AddTasks(3);
            Gantt.AddTask("Long", Day0 + 2, Day0 + 30, "9", "", "");
            // The range asks for Day0 to Day0 + 5, yet the Long task runs to Day0 + 30 and two
            // pages are expected.
            Gantt.SetPrintParams(false, false, 100, Day0, Day0 + 5, "", true, false, true, "Project X", "", "", false);
            Assert.Equal(2, Print().Length);
        }

        [Fact]
        public void TablePagesGoOnToTheColumnsRightOfThePage()
        {
            AddTasks(80);
            // Eight more columns make the table wider than a page; with 80 tasks that gives five
            // pages.
            for (int i = 0; i < 8; i++)
                Gantt.AddColumn("Note" + i, "Note", 0);
            Gantt.SetPrintParams(true, true, 100, 0, 0, "", true, false, false, "", "", "", false);
            Assert.Equal(5, Print().Length);
        }

        /// <summary>
        /// Opens the preview and, from it, prints again: the plug-in asks with its print dialog,
        /// which this accepts or cancels. Returns how many pages that second job printed.
        /// </summary>
        private int PrintFromPreview(bool AAccept)
        {
            // Stays -1 if the print timer never fires before the preview closes.
            int lPages = -1;
            // PrintGanttPreview shows the preview modally and blocks, so the test acts from timers
            // whose ticks run in the dialog's message loop. lPrint fires after 300 ms, and lAnswer
            // 600 ms after lPrint starts it.
            Timer lPrint = new Timer { Interval = 300 };
            Timer lAnswer = new Timer { Interval = 600 };
            lPrint.Tick += delegate
            {
                lPrint.Stop();
                // Started before Print, because Print blocks in the plug-in's print dialog until
                // lAnswer answers it.
                lAnswer.Start();
                lPages = Print().Length;
                // Closing the preview lets PrintGanttPreview return.
                Application.OpenForms.OfType<PrintPreviewDialog>().Single().Close();
            };
            lAnswer.Tick += delegate
            {
                lAnswer.Stop();
                // The dialog is taken as the last open form, the one opened most recently.
                Form lDialog = Application.OpenForms.Cast<Form>().Last();
                (AAccept ? lDialog.AcceptButton : lDialog.CancelButton).PerformClick();
            };
            lPrint.Start();
            Gantt.PrintGanttPreview();
            return lPages;
        }

        [Fact]
        public void PrintFromPreviewAsksAgainAndCancelStopsTheJob()
        {
            AddTasks(5);
            Gantt.SetPrintParams(false, false, 100, 0, 0, "", false, false, true, "Project X", "", "", true);
            Assert.Equal(1, PrintFromPreview(true));
            // After an accepted print from the preview, OnPrintInPreview is reported once, with
            // False.
            Assert.Equal(new[] { "OnPrintInPreview(False)" }, Events.Events.FindAll(e => e.StartsWith("OnPrint")));
            Assert.Equal(0, PrintFromPreview(false));
            // The cancelled job adds no OnPrint event and prints no page.
            Assert.Single(Events.Events.FindAll(e => e.StartsWith("OnPrint")));
        }
    
        [Fact]
        public void PageSetupChosenInDialogReachesDocument()
        {
            // ShowSetupPageSettings blocks in the modal page setup dialog, so the timer picks the
            // landscape option and accepts from inside its loop.
            Timer lAnswer = new Timer { Interval = 300 };
            lAnswer.Tick += delegate
            {
                lAnswer.Stop();
                Form lDialog = Application.OpenForms.Cast<Form>().Last();
                // Found by part of its label, so the match does not depend on the case of the
                // first letter.
                Descendants(lDialog).OfType<RadioButton>().First(r => r.Text.Contains("andscape")).Checked = true;
                lDialog.AcceptButton.PerformClick();
            };
            lAnswer.Start();
            Gantt.ShowSetupPageSettings();
            Assert.True(Document.DefaultPageSettings.Landscape);
        }

        /// <summary>
        /// Yields every control under AParent, depth first, each one before its own children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control AParent)
        {
            foreach (Control lChild in AParent.Controls)
            {
                yield return lChild;
                foreach (Control lGrandChild in Descendants(lChild))
                    yield return lGrandChild;
            }
        }
    }
}
