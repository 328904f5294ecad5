/*
 * Connects the plugin's two Gantt charts and their data grids (GanttD with GanttDG, and
 * GanttDMoney with GanttDGMoney) to the host through m_InterfaceEvents and the IGanttInterface
 * methods. Chart and grid events are turned into host callbacks, each guarded by a null check on
 * m_InterfaceEvents, and items are identified to the host by their "ind" property text. Paint
 * handlers compare each chart's date range with the last one seen and report changes as the same
 * interval codes that SetTimeInterval accepts. Fields shared across calls hold the last hinted
 * grid cell and the last painted range of each chart.
 */
using System;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using KS.Gantt;
using System.Windows.Forms;
using System.Drawing;

namespace GanttPlugin
{
    public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface, IHYCrossPlatformInterface
    {
        private void GanttD_MouseUp(object sender, MouseEventArgs e)
        {
            // Without a listener nothing is computed, so the click has no effect outside the
            // plugin.
            if (m_InterfaceEvents != null)
            {
                int MessageButton;
                // Any other button, such as XButton1, is reported with the same code as the left
                // button.
                switch (e.Button)
                {
                    case System.Windows.Forms.MouseButtons.Left:
                        MessageButton = 0x1;
                        break;
                    case System.Windows.Forms.MouseButtons.Right:
                        MessageButton = 0x2;
                        break;
                    case System.Windows.Forms.MouseButtons.Middle:
                        MessageButton = 0x10;
                        break;
                    default:
                        MessageButton = 0x1;
                        break;
                }
                // The mouse position is relative to GanttD, so adding the offsets of GanttD inside
                // panelGantt and of panelGantt inside the plugin gives coordinates relative to the
                // plugin control.
                m_InterfaceEvents.OnDiagramMouseUp(e.X + this.panelGantt.Left + this.GanttD.Left, e.Y + this.panelGantt.Top + this.GanttD.Top, MessageButton);
            }
        }

#region IGanttInterface Members

        public string GetSelectedColumn()
        {
            // The money grid is read whenever it is visible, and the main grid otherwise.
            if (GanttDGMoney.Visible)
            {
                // SelectedColumnIndex is range-checked, so no selection or a stale index returns
                // the empty string instead of throwing.
                if ((GanttDGMoney.SelectedColumnIndex >= 0) && (GanttDGMoney.SelectedColumnIndex < GanttDGMoney.TaskColumns.Count))
                    return GanttDGMoney.TaskColumns[GanttDGMoney.SelectedColumnIndex].Key;
            }
            else
            {
                if ((GanttDG.SelectedColumnIndex >= 0) && (GanttDG.SelectedColumnIndex < GanttDG.TaskColumns.Count))
                    return GanttDG.TaskColumns[GanttDG.SelectedColumnIndex].Key;
            }
            return "";
        }

        public string GetColumnListDataString(string AColumnKey, string AColumnValueText)
        {
            // Only the main grid's columns are searched, even while the money grid is shown.
            GanttDataColumn gc = GanttDG.TaskColumns.ColumnByKey(AColumnKey);
            if (gc != null)
            {
                foreach (ValueListItem iVLI in gc.ValueList)
                {
                    // The first value-list entry whose display text matches exactly
                    // (case-sensitive, ordinal) wins, and its stored value is returned as a
                    // string.
                    if (iVLI.Text.Equals(AColumnValueText, StringComparison.Ordinal))
                    {
                        return (string)iVLI.Value;
                    }
                }
            }
            return "";
        }

        public void ClearAssignedTasksMoney(string AKey)
        {
            KS.Gantt.ResourceItem ri;
            int i;
            // Only the money chart is searched, and an unknown key does nothing.
            ri = GetResourceByID(GanttDMoney, AKey);
            if (ri != null)
            {
                // Walking from the last index down keeps the remaining indices valid if each
                // RemoveResource call shortens AssignedTasks.
                for (i = ri.AssignedTasks.Length - 1; i >= 0; i--)
                {
                    ri.AssignedTasks[i].RemoveResource(ri, true);
                }
                // Collapsing and then expanding leaves the resource row expanded once its tasks
                // are removed.
                ri.Collapse();
                ri.Expand();
            }
        }

        public int GetSelectedItemTypeInDG()
        {
            GanttItem gi = null;
            // Visibility of GanttDMoney decides which chart and grid pair supplies the selected
            // row.
            if (GanttDMoney.Visible)
                gi = GanttDMoney.ItemByRowIndex(this.GanttDGMoney.SelectedRowIndex);
            else
                gi = GanttD.ItemByRowIndex(this.GanttDG.SelectedRowIndex);

            if (gi != null)
            {
                // Returns 0 for a group, 1 for a task in the main chart, 2 for a task in the money
                // chart, and -1 for no selected row or any other item type.
                if (gi.ItemType == GanttItemType.Group)
                    return 0;
                if (gi.ItemType == GanttItemType.Task)
                {
                    if (GanttDMoney.Visible)
                        return 2;
                    else
                        return 1;
                }
            }
            return -1;
        }

        public void SetTimeInterval(int AInterval)
        {
            // Each code keeps StartDate and moves EndDate on both charts: 0 one day, 1 seven days,
            // 2 one month, 3 three months, 4 one year. Any other code changes nothing. AddMonths
            // clamps the day, so a start of 31 January with code 2 ends on the last day of
            // February.
            switch (AInterval)
            {
                case 0:
                    GanttD.EndDate = GanttD.StartDate.AddDays(1);
                    GanttDMoney.EndDate = GanttDMoney.StartDate.AddDays(1);
                    break;
                case 1:
                    GanttD.EndDate = GanttD.StartDate.AddDays(7);
                    GanttDMoney.EndDate = GanttDMoney.StartDate.AddDays(7);
                    break;
                case 2:
                    GanttD.EndDate = GanttD.StartDate.AddMonths(1);
                    GanttDMoney.EndDate = GanttDMoney.StartDate.AddMonths(1);
                    break;
                case 3:
                    GanttD.EndDate = GanttD.StartDate.AddMonths(3);
                    GanttDMoney.EndDate = GanttDMoney.StartDate.AddMonths(3);
                    break;
                case 4:
                    GanttD.EndDate = GanttD.StartDate.AddYears(1);
                    GanttDMoney.EndDate = GanttDMoney.StartDate.AddYears(1);
                    break;

            }
        }

        public int GetRelationTaskCount(string ATaskToKey)
        {
            // Dependencies are read from the main chart only; a missing key or a non-task item
            // gives 0.
            GanttItem gi = GetItemByID(GanttD, ATaskToKey);
            if (gi != null)
            {
                if (gi is TaskItem)
                {
                    return (gi as TaskItem).Dependencies.Count;
                }
            }
            return 0;
        }

        public bool GetRelationTaskParamsByIndex(string ATaskToKey, int AIndex, out string ATaskFrom, out int ARelationType, out bool ASoft)
        {
            GanttItem gi = GetItemByID(GanttD, ATaskToKey);
            if (gi != null)
            {
                if (gi is TaskItem)
                {
                    // AIndex must lie in 0 to Count-1, the same range GetRelationTaskCount
                    // reports.
                    if ((AIndex < ((gi as TaskItem).Dependencies.Count)) && (AIndex >= 0))
                    {
                        ARelationType = GetTaskRelationInt((gi as TaskItem).Dependencies[AIndex].TaskRelationType, false);
                        // A predecessor without an "ind" property is treated as a failure, and the
                        // code falls through to the defaults below, which overwrite the relation
                        // type already set.
                        if ((gi as TaskItem).Dependencies[AIndex].Task.GetProperty("ind") != null)
                        {
                            ATaskFrom = (gi as TaskItem).Dependencies[AIndex].Task.GetProperty("ind").ToString();
                            ASoft = (gi as TaskItem).Dependencies[AIndex].TaskRelationMode == TaskRelationModes.Soft;
                            return true;
                        }
                    }
                }
            }
            // On failure the outputs are always the empty string, -1 and true, with a false
            // result.
            ATaskFrom = "";
            ARelationType = -1;
            ASoft = true;
            return false;
        }

#endregion


#region Важные самописные функции

        /// <summary>
        /// Maps a date range back to the codes of SetTimeInterval (0 to 4), with 5 for more than
        /// one year, 6 for other month spans, 7 for other day spans and 8 for anything else. Only
        /// the calendar fields are subtracted, checked years first, then months, then days. So 15
        /// January to 15 April gives 3, 31 January to 1 February gives 2, 20 December to 10 January
        /// of the next year gives 4, and identical dates give 8.
        /// </summary>
        private int GetTimeInterval(DateTime AStart, DateTime AEnd)
        {
            if ((AEnd.Year - AStart.Year) > 1)
                return 5;
            if ((AEnd.Year - AStart.Year) == 1)
                return 4;
            if ((AEnd.Month - AStart.Month) == 3)
                return 3;
            if ((AEnd.Month - AStart.Month) == 1)
                return 2;
            if ((AEnd.Month - AStart.Month) > 0)
                return 6;
            if ((AEnd.Day - AStart.Day) == 7)
                return 1;
            if ((AEnd.Day - AStart.Day) == 1)
                return 0;
            if ((AEnd.Day - AStart.Day) > 0)
                return 7;
            return 8;
        }

        private string GetTaskIconsHint(GanttDataGrid AGrid, Gantt AGantt, GanttItem AGi, GanttDataColumn AGc)
        {
            // The result stays empty when the item or column is null, the item has no "ind" value,
            // or that value finds no task in AGantt.
            string sResult = "";
            if (AGi != null && AGc != null)
            {
                // The "ind" value is read through the grid and then used to look the item up again
                // in the chart as a TaskItem.
                object o = AGrid.GetItemProperty(AGi, "ind");
                if (o != null)
                {
                    GanttItem gi = GetItemByID(AGantt, o.ToString());
                    if (gi != null)
                    {
                        if (gi is TaskItem)
                        {
                            TaskItem ti = gi as TaskItem;
                            // An unknown status gets the same text as Assigned. Done returns at
                            // once, so a finished task's hint has a single line and no priority.
                            switch (ti.Status)
                            {
                                case TaskItem.TaskStates.Assigned: sResult += "Назначена"; break;
                                case TaskItem.TaskStates.Approved: sResult += "Подтверждена"; break;
                                case TaskItem.TaskStates.Canceled: sResult += "Отменена"; break;
                                case TaskItem.TaskStates.Deferred: sResult += "Отложена"; break;
                                case TaskItem.TaskStates.Done: sResult += "Выполнена"; return sResult;
                                default: sResult += "Назначена"; break;
                            }
                            // The line break is added before the priority text is known, so a
                            // priority not listed below leaves the hint ending in a line break.
                            sResult += "\r\n";
                            switch (ti.Priority)
                            {
                                case TaskItem.TaskPriorities.VeryHigh: sResult += "Высокий приоритет"; break;
                                case TaskItem.TaskPriorities.High: sResult += "Высокий приоритет"; break;
                                case TaskItem.TaskPriorities.Low: sResult += "Низкий приоритет"; break;
                                case TaskItem.TaskPriorities.VeryLow: sResult += "Низкий приоритет"; break;
                            }
                        }
                    }
                }
            }
            return sResult;
        }
#endregion


        #region Рисующие процедуры
        private void OnHintGanttDG(Gantt AGantt, GanttDataGrid AGanttDG, int AX, int AY)
        {
            GanttItem GiBelowPointer = null;
            // A negative row index means the pointer is below the last row, and no item is looked
            // up.
            int RIBelowPointer = AGanttDG.RowIndexFromPoint(AY);
            if (RIBelowPointer >= 0)
                GiBelowPointer = AGantt.ItemByRowIndex(RIBelowPointer);
            GanttDataColumn gcPointed = AGanttDG.ColumnFromPoint(AX);
            // If the pointer is off any row or column, the current hint and the stored cell are
            // left untouched.
            if ((GiBelowPointer != null) && (gcPointed != null))
            {
                // The hash codes of the row item and column record which cell was last handled, so
                // moving inside the same cell does not re-show or re-hide the hint. Both grids
                // share this pair of fields.
                if (mLastHintShowedGridRow != GiBelowPointer.GetHashCode() || mLastHintShowedGridColumn != gcPointed.GetHashCode())
                {
                    mLastHintShowedGridRow = GiBelowPointer.GetHashCode();
                    mLastHintShowedGridColumn = gcPointed.GetHashCode();
                    // Only the "Icons" column (any letter case) shows a hint, for 3000 ms at the
                    // pointer. Any other column hides the hint on that grid.
                    if (String.Equals("Icons", gcPointed.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        string sHint = GetTaskIconsHint(AGanttDG, AGantt, GiBelowPointer, gcPointed);
                        // An empty hint shows nothing, but the cell is still recorded, so the hint
                        // is not rebuilt until the pointer leaves that cell.
                        if ((sHint != null) && (sHint != ""))
                            this.HintControl.Show(sHint, AGanttDG, new Point(AX, AY), 3000);
                    }
                    else
                        this.HintControl.Hide(AGanttDG);
                }
            }
        }

        private void GanttDG_MouseMove(object sender, MouseEventArgs e)
        {
            OnHintGanttDG(GanttD, GanttDG, e.X, e.Y);
        }

        private void GanttDGMoney_MouseMove(object sender, MouseEventArgs e)
        {
            OnHintGanttDG(GanttDMoney, GanttDGMoney, e.X, e.Y);
        }

        private void GanttD_Paint(object sender, PaintEventArgs e)
        {
            // Checking the range at paint time catches any change of StartDate or EndDate,
            // whatever caused it, and the stored values make sure each new range is reported once.
            if ((mLastStartDT != GanttD.StartDate) || (mLastEndDT != GanttD.EndDate))
            {
                mLastStartDT = GanttD.StartDate;
                mLastEndDT = GanttD.EndDate;
                // The callback carries no chart identity, so the host gets the same event for both
                // charts.
                if (m_InterfaceEvents != null)
                    m_InterfaceEvents.OnDateTimeIntervalChanged(this.GetTimeInterval(GanttD.StartDate, GanttD.EndDate));
            }
        }

        private void GanttDMoney_Paint(object sender, PaintEventArgs e)
        {
            if ((mLastStartDTMoney != GanttDMoney.StartDate) || (mLastEndDTMoney != GanttDMoney.EndDate))
            {
                mLastStartDTMoney = GanttDMoney.StartDate;
                mLastEndDTMoney = GanttDMoney.EndDate;
                if (m_InterfaceEvents != null)
                    m_InterfaceEvents.OnDateTimeIntervalChanged(this.GetTimeInterval(GanttDMoney.StartDate, GanttDMoney.EndDate));
            }
        }

        #endregion


        private void GanttD_ItemClick(object sender, GanttItemMouseEventArgs e)
        {
            // Items without an "ind" property never reach the host.
            if(e.Item!=null && e.Item.GetProperty("ind") != null)
            {
                if (e.Mouse.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (m_InterfaceEvents != null)
                        m_InterfaceEvents.OnPopupMenuGanntItem(false, e.Item.GetProperty("ind").ToString());
                }
            }
        }

        private void GanttDMoney_ItemClick(object sender, GanttItemMouseEventArgs e)
        {
            if (e.Item != null && e.Item.GetProperty("ind") != null)
            {
                if (e.Mouse.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (m_InterfaceEvents != null)
                        m_InterfaceEvents.OnPopupMenuGanntItem(true, e.Item.GetProperty("ind").ToString());
                }
            }
        }

        private void GanttDG_Paint(object sender, PaintEventArgs e)
        {
        }


        /// <summary>
        /// The cancel arguments are never changed, so the selection always goes ahead.
        /// </summary>
        private void GanttD_ItemSelected(object sender, GanttItemCancelEventArgs e)
        {
            if (m_InterfaceEvents != null)
            {
                if (e.Item != null)
                {
                    if (e.Item.GetProperty("ind") != null)
                        m_InterfaceEvents.OnDiagramTaskSelected(e.Item.GetProperty("ind").ToString());
                }
            }
        }

        private void GanttDMoney_ItemSelected(object sender, GanttItemCancelEventArgs e)
        {
            if (m_InterfaceEvents != null)
            {
                if (e.Item != null)
                {
                    if (e.Item.GetProperty("ind") != null)
                        m_InterfaceEvents.OnDiagramTaskSelected(e.Item.GetProperty("ind").ToString());
                }
            }
        }

        /// <summary>
        /// Both charts raise the same parameterless selection callback.
        /// </summary>
        private void GanttD_SelectionChanged(object sender)
        {
            if (m_InterfaceEvents != null)
                m_InterfaceEvents.OnDiagramSelectionChanged();
        }

        private void GanttDMoney_SelectionChanged(object sender)
        {
            if (m_InterfaceEvents != null)
                m_InterfaceEvents.OnDiagramSelectionChanged();
        }

        private void GanttD_AfterDrawItem(object sender, GanttItemDrawEventArgs e)
        {
            double N;
            // Only items with an actual finish time are shaded, and the planned finish is then
            // cast to DateTime as well.
            if (e.Item.GetProperty("FactEndTime") != null)
            {
                DateTime facttime = (DateTime)e.Item.GetProperty("FactEndTime");
                DateTime plantime = (DateTime)e.Item.GetProperty("PlanedFinish");
                // OLE Automation dates count days, so z is how many days the actual finish is past
                // the planned one.
                double z = facttime.ToOADate() - plantime.ToOADate();
                if (z > 0)
                {
                    Rectangle r = e.Item.Bounds;
                    // N is the bar width scaled by delay over duration. For a 100-pixel bar
                    // spanning 10 days with a 2-day delay, N = 100 / (10 / 2) = 20, so p is 20.
                    N = r.Width / ((e.Item.EndDate.ToOADate() - e.Item.StartDate.ToOADate()) / z);
                    int p = (int)System.Math.Truncate(N + 0.5);
                    // The rectangle moves to the last p pixels of the bar, and its width is taken
                    // from the bar's right edge, giving 20 pixels in the example.
                    r.X = r.X + r.Width - p;
                    r.Width = e.Item.Bounds.Right - r.Left;
                    // A shaded width or height of zero or less draws nothing, including the
                    // border.
                    if (r.Width > 0 && r.Height > 0)
                    {
                        // The shaded part is filled first and the border is drawn over the whole
                        // bar, so it stays visible on top of the fill.
                        this.m_DeadlinedStyle.BackgroundStyle.FillRectangle(e.Graphics, r);
                        this.m_DeadlinedStyle.BorderStyle.DrawBox(e.Graphics, e.Item.Bounds);
                    }
                }
            }
        }

        private void GanttDG_IsEditingChanged(object sender, EventArgs e)
        {
        }

        private void GanttDG_ControlAdded(object sender, ControlEventArgs e)
        {
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and only on an explicit dispose; the
            // base class runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
