using System;
using System.Drawing;
using System.Windows.Forms;
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    /// <summary>
    /// The first commit's slips, mended: each test fails without its mend.
    /// </summary>
    public class MendTests : PluginTestBase
    {
        [Fact]
        public void PercentDoneReachesMoneyChart()
        {
            AddPlan();
            Gantt.SetTaskPercentDone("1", 40);
            Assert.Equal(0.4, ((TaskItem)Plugin.GetItemByID(MoneyChart, "1")).PercentDone);
        }

        [Fact]
        public void ResourcesSortByNameAscending()
        {
            Gantt.AddResource("Ben", Day0, Day0 + 1, "b");
            Gantt.AddResource("Anna", Day0, Day0 + 1, "a");
            Gantt.AddResource("Carl", Day0, Day0 + 1, "c");
            Gantt.SortResourcesBy(0);
            Assert.Equal("a", Gantt.GetResourceByIndex(0));
            Assert.Equal("c", Gantt.GetResourceByIndex(2));
        }

        [Fact]
        public void WarningMessageShowsAboveChart()
        {
            Label lWarning = Field<Label>("labelDiagramWarning");
            int lHeight = Field<Panel>("panelGantt").Height;
            Gantt.SetDiagramWarningMessage("Plan is late", true);
            Assert.True(lWarning.Visible);
            Assert.Equal("Plan is late", lWarning.Text);
            Assert.Equal(lHeight - lWarning.Height, Chart.Height);
            Gantt.SetDiagramWarningMessage("", false);
            Assert.False(lWarning.Visible);
            Assert.Equal(lHeight, Chart.Height);
        }
    }
}
