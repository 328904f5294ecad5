/*
 * Checks the plug-in's column and relation calls through its IGanttInterface, reading back the
 * private grids and charts by reflection. Columns added by key show up in the task grid and the
 * money grid, and resource columns in the resource lists. Value lists, parameters, visibility and
 * the selected column are then read back from them. The relation tests build the plan from AddPlan
 * and follow how CreateRelation, DeleteRelation and DeleteAllRelation change what the relation
 * getters and the money chart's task dependencies report.
 */
using KS.Gantt;
using Xunit;

namespace GanttPlugin.Tests
{
    public class ColumnTests : PluginTestBase
    {
        /// <summary>
        /// The second grid, next to Grid; several checks read from it to show that what was added
        /// through Gantt reached both grids.
        /// </summary>
        private GanttDataGrid MoneyGrid { get { return Field<GanttDataGrid>("GanttDGMoney"); } }

        [Fact]
        public void ColumnsGetTheirEditTypes()
        {
            // AddColumn returns the key it added, and an empty string for a key that already
            // exists. The later call's type 7 does not replace the first, since the checks below
            // still see the first column's edit type.
            Assert.Equal("Start", Gantt.AddColumn("Start", "Start", 1));
            Assert.Equal("", Gantt.AddColumn("Start", "Again", 7));
            Gantt.AddResourceColumn("Role", "Role", 5);
            Gantt.AddResourceMoneyColumn("Cost", "Cost", 9);
            // Looked up in the money grid, which AddColumn fills as well as Grid.
            GanttDataColumn lStart = MoneyGrid.TaskColumns.ColumnByKey("Start");
            Assert.Equal(GanttEditTypes.DateTimePicker, lStart.EditType);
            Assert.Equal("d", lStart.DisplayFormatString);
            Assert.False(lStart.ShowValueForResourceItem);
            // AddResourceColumn reaches Grid's resource columns, while AddResourceMoneyColumn
            // reaches only the money grid; Grid has no Cost column, so ColumnByKey returns null
            // there.
            Assert.Equal(GanttEditTypes.ComboBox, Grid.ResourceColumns.ColumnByKey("Role").EditType);
            Assert.Equal(GanttEditTypes.None, MoneyGrid.ResourceColumns.ColumnByKey("Cost").EditType);
            Assert.Null(Grid.ResourceColumns.ColumnByKey("Cost"));
        }

        [Fact]
        public void ParamsAndVisibility()
        {
            Gantt.AddColumn("Text", "Task", 7);
            // Two calls with different first arguments. The assertions expect the width 40 from
            // the first call to stay and the column to be read-only after both.
            Gantt.SetColumnParams(0, "Text", true, false, 40, 30);
            Gantt.SetColumnParams(7, "Text", true, true, 0, 200);
            GanttDataColumn lText = Grid.TaskColumns.ColumnByKey("Text");
            Assert.False(lText.CanEdit);
            Assert.Equal(40, lText.Width);
            Assert.True(Gantt.GetColumnVisible("Text"));
            Gantt.SetColumnVisible("Text", false);
            Assert.False(Gantt.GetColumnVisible("Text"));
            // An unknown key reads as not visible rather than failing.
            Assert.False(Gantt.GetColumnVisible("Unknown"));
        }

        [Fact]
        public void ValueListsAddReadLookUpAndClear()
        {
            Gantt.AddColumn("State", "State", 5);
            // Items are added with the grid argument 0; the item for an unknown column key is
            // dropped without an exception.
            Gantt.AddColumnValueListItem(0, "State", "Open", "o");
            Gantt.AddColumnValueListItem(0, "State", "Closed", "c");
            Gantt.AddColumnValueListItem(0, "Unknown", "Open", "o");
            // Index 1 is the second item added, so its display text is Closed.
            Assert.Equal("Closed", Gantt.GetColumnValueListDataString(0, "State", 1));
            // GetColumnListDataString maps a display text to its data string, and the match is
            // case sensitive: lowercase closed finds nothing and gives an empty string.
            Assert.Equal("c", Gantt.GetColumnListDataString("State", "Closed"));
            Assert.Equal("", Gantt.GetColumnListDataString("State", "closed"));
            // The money grid holds the same two items, so the call with 0 fills both grids and the
            // unknown key added nothing to State.
            Assert.Equal(2, MoneyGrid.TaskColumns.ColumnByKey("State").ValueList.Count);
            // Clearing with 0 empties the list in both grids.
            Gantt.ClearColumnValueList(0, "State");
            Assert.Empty(Grid.TaskColumns.ColumnByKey("State").ValueList);
            Assert.Empty(MoneyGrid.TaskColumns.ColumnByKey("State").ValueList);
        }

        [Fact]
        public void SelectedColumnKey()
        {
            Gantt.AddColumn("Text", "Task", 7);
            Gantt.AddColumn("Start", "Start", 1);
            // Set on the grid directly; index 1 is Start, the second column added.
            Grid.SelectedColumnIndex = 1;
            Assert.Equal("Start", Gantt.GetSelectedColumn());
            // No column at index 5, so the key comes back empty.
            Grid.SelectedColumnIndex = 5;
            Assert.Equal("", Gantt.GetSelectedColumn());
        }
    }

    /// <summary>
    /// Relation checks on the five-task plan from AddPlan, whose tasks are keyed 1 to 5.
    /// </summary>
    public class RelationTests : PluginTestBase
    {
        [Fact]
        public void CreateReadAndInvert()
        {
            AddPlan();
            // A soft relation from 1 to 3 with type 2. Read the other way, from 3 to 1, the pair
            // gives 1, and task 3, the target, counts one relation.
            Gantt.CreateRelation("1", "3", true, 2);
            Assert.Equal(2, Gantt.GetRelationType("1", "3"));
            Assert.Equal(1, Gantt.GetRelationType("3", "1"));
            Assert.Equal(1, Gantt.GetRelationTaskCount("3"));
            // The money chart's task 3 holds the dependency too; -1 here marks an item that is not
            // a TaskItem.
            Assert.Equal(1, Plugin.GetItemByID(MoneyChart, "3") is TaskItem t ? t.Dependencies.Count : -1);
            string lFrom;
            int lType;
            bool lSoft;
            // Index 0 of task 3's relations gives back the source, type and soft flag passed to
            // CreateRelation.
            Assert.True(Gantt.GetRelationTaskParamsByIndex("3", 0, out lFrom, out lType, out lSoft));
            Assert.Equal("1", lFrom);
            Assert.Equal(2, lType);
            Assert.True(lSoft);
            // Index 1 is past the only relation, so the call returns false and sets the type to
            // -1.
            Assert.False(Gantt.GetRelationTaskParamsByIndex("3", 1, out lFrom, out lType, out lSoft));
            Assert.Equal(-1, lType);
            // Also -1 when no relation joins the two tasks.
            Assert.Equal(-1, Gantt.GetRelationType("1", "9"));
        }

        [Fact]
        public void NewRelationReplacesOldAndDeletes()
        {
            AddPlan();
            // Creating 3 to 1 after 1 to 3 leaves task 3 with no counted relations and the pair
            // read from 3 to 1 with type 3. The newer relation replaces the older one between the
            // same two tasks.
            Gantt.CreateRelation("1", "3", false, 0);
            Gantt.CreateRelation("3", "1", false, 3);
            Assert.Equal(0, Gantt.GetRelationTaskCount("3"));
            Assert.Equal(3, Gantt.GetRelationType("3", "1"));
            // After DeleteRelation the pair reads -1.
            Gantt.DeleteRelation("3", "1");
            Assert.Equal(-1, Gantt.GetRelationType("3", "1"));
            // Two relations toward 3, type 7 from 1 and type 1 from 4; the pair from 1 to 3 is
            // expected to read 1.
            Gantt.CreateRelation("1", "3", false, 7);
            Gantt.CreateRelation("4", "3", false, 1);
            Assert.Equal(1, Gantt.GetRelationType("1", "3"));
            // DeleteAllRelation removes every relation on task 3.
            Gantt.DeleteAllRelation("3");
            Assert.Equal(0, Gantt.GetRelationTaskCount("3"));
        }

        [Fact]
        public void PreviousTaskIsTheFinishToStartSource()
        {
            AddPlan();
            // Task 4 precedes 5 with type 1, so GetTaskPrev of 5 gives 4. Task 2, a group with no
            // relation, gives an empty string.
            Gantt.CreateRelation("4", "5", false, 1);
            Assert.Equal("4", Gantt.GetTaskPrev("5"));
            Assert.Equal("", Gantt.GetTaskPrev("2"));
            Assert.Equal("4", Gantt.GetTaskNext("5"));
        }
    }
}
