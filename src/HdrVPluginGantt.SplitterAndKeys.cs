/*
 * Lays out a search box, a draggable splitter and two grid-and-chart pairs (a main pair and a
 * money pair) inside one panel, and routes keyboard, edit and drag events from those controls to
 * the host through m_InterfaceEvents. Both pairs share the same geometry around the splitter,
 * whose position is clamped so that at least 100 pixels stay on each side when the panel is wide
 * enough. Arrow and paging keys from either grid, or Up and Down from the search box, go to one
 * handler that moves the grid row and the chart selection together. Edits on the money grid flow
 * in a fixed order: BeforeEdit records the column in m_EditColumn, UpdatingItem lets the host veto
 * the value, and ItemUpdated synchronizes and reports it. Items are matched across charts and to
 * the host by the string stored in their "ind" property.
 */
using System;
using System.Collections.Generic;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using System.Windows.Forms;
using KS.Gantt;
using System.Drawing;
using System.Drawing.Printing;

namespace GanttPlugin
{
    public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface, IHYCrossPlatformInterface
    {
        #region Реализация интерфейса IGanttInterface

        /// <summary>
        /// Gives both pairs the same layout, whichever one is visible: each grid runs from x=0 to
        /// the splitter's left edge, and each chart runs from the splitter's right edge to the
        /// panel's right edge. For example, with a panel 800 wide and a splitter at Left 300 and 5
        /// wide, the grids are 300 wide and the charts start at 305 and are 495 wide. Every control
        /// is as tall as the panel.
        /// </summary>
        public void UpdateSplitterPanels()
        {
            GanttDG.Left = 0;
            GanttDG.Top = 0;
            GanttDG.Height = panelGantt.Height;

            GanttDG.Width = panelSplitter.Left;
            GanttD.Left = panelSplitter.Left + panelSplitter.Width;
            GanttD.Top = 0;
            GanttD.Height = panelGantt.Height;
            GanttD.Width = panelGantt.Width - GanttD.Left;

            GanttDGMoney.Left = 0;
            GanttDGMoney.Top = 0;
            GanttDGMoney.Height = panelGantt.Height;

            GanttDGMoney.Width = panelSplitter.Left;
            GanttDMoney.Left = panelSplitter.Left + panelSplitter.Width;
            GanttDMoney.Top = 0;
            GanttDMoney.Height = panelGantt.Height;
            GanttDMoney.Width = panelGantt.Width - GanttDMoney.Left;

        }
        private void panelGantt_Resize(object sender, EventArgs e)
        {
            // The splitter always spans the full panel height, and both pairs are laid out again
            // for the new size, a change of width alone included.
            panelSplitter.Top = 0;
            panelSplitter.Height = panelGantt.Height;
            UpdateSplitterPanels();

        }

        private void panelSplitter_MouseEnter(object sender, EventArgs e)
        {

        }

        private void panelSplitter_MouseLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A change in the splitter's width moves the charts' left edge, so both pairs are laid out
        /// again.
        /// </summary>
        private void panelSplitter_Resize(object sender, EventArgs e)
        {
            UpdateSplitterPanels();
        }

        private void panelSplitter_SizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the splitter between 100 and panel width − 100 − splitter width. With a panel 800
        /// wide and a splitter 5 wide, Left stays within 100..695. Assigning Left here raises
        /// LocationChanged again, but on that pass the value is already in range, so the nested
        /// call only lays out. When the panel is 205 or less wide in that example, no clamp is
        /// applied.
        /// </summary>
        private void panelSplitter_LocationChanged(object sender, EventArgs e)
        {
            if (panelGantt.Width > 100 + panelSplitter.Width + 100)
            {
                if (panelSplitter.Left < 100)
                    panelSplitter.Left = 100;
                else if (panelSplitter.Left > panelGantt.Width - 100 - panelSplitter.Width)
                    panelSplitter.Left = panelGantt.Width - 100 - panelSplitter.Width;
            }
            UpdateSplitterPanels();
        }

        /// <summary>
        /// Starts a drag. MouseMove acts only while this flag is set and the left button is held.
        /// </summary>
        private void panelSplitter_MouseDown(object sender, MouseEventArgs e)
        {
            m_panelSplitterMove = true;
        }

		/// <summary>
		/// e.X is measured from the splitter's own left edge, so adding e.X minus half the width
		/// moves the splitter's centre under the cursor. For example, Left 200, width 6 and e.X 10
		/// give a new Left of 207. Inside the allowed band the splitter follows freely. At or
		/// beyond a bound it moves only when the cursor lies on the inward side of its centre;
		/// otherwise it snaps to that bound. An overshoot from the free branch is pulled back by
		/// LocationChanged.
		/// </summary>
		void panelSplitter_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_panelSplitterMove && e.Button == MouseButtons.Left)
            {
                if (panelSplitter.Left > 100 && panelSplitter.Left < panelGantt.Width - 100 - panelSplitter.Width)
                    panelSplitter.Left = panelSplitter.Left + e.X - panelSplitter.Width / 2;
                else
                {
                    if (panelSplitter.Left <= 100)
                    {
                        if (e.X - panelSplitter.Width / 2 > 0)
                        {
                            panelSplitter.Left = panelSplitter.Left + e.X - panelSplitter.Width / 2;
                        }
                        else if (panelSplitter.Left != 100) panelSplitter.Left = 100;
                    }
                    else if (panelSplitter.Left >= panelGantt.Width - 100 - panelSplitter.Width)
                    {
                        if (e.X - panelSplitter.Width / 2 < 0)
                        {
                            panelSplitter.Left = panelSplitter.Left + e.X - panelSplitter.Width / 2;
                        }
                        else if (panelSplitter.Left != panelGantt.Width - 100 - panelSplitter.Width) panelSplitter.Left = panelGantt.Width - 100 - panelSplitter.Width;
                    }
                }
            }
        }

        /// <summary>
        /// The bitmap arrives as a GDI handle in an int and is wrapped in an IntPtr for
        /// Image.FromHbitmap. When Transparent is set, the default transparent colour of the bitmap
        /// is made see-through before it becomes the splitter's background image.
        /// </summary>
        public void SetSplitterImage(int AhBitmap, bool Transparent)
        {
            var bm = Image.FromHbitmap(new IntPtr(AhBitmap));
            if (Transparent)
                bm.MakeTransparent();
            panelSplitter.BackgroundImage = bm;
        }
        #endregion

        /// <summary>
        /// Lets Up and Down leave the search box. Focus moves to the main grid and the same key is
        /// replayed there, so the selection moves by one row straight away. Only the main pair is
        /// used here, never the money pair.
        /// </summary>
        private void tbFindText_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyData == Keys.Down) || (e.KeyData == Keys.Up))
            {
                GanttDG.Focus();
                this.HandleGanttDGKeyDown(GanttDG, GanttD, e);
            }
        }

        /// <summary>
        /// Serves both pairs; the caller passes the grid and its chart. pageCount is the number of
        /// rows that fit under the chart header, for example (420 − 40) / 20 = 19; it stays 0 when
        /// RowHeight is 0, which avoids dividing by zero, and then PageUp and PageDown do not move.
        /// Keys are compared with KeyData, so a modified key such as Shift+Down matches no branch.
        /// Each row move clears the chart selection first, so at most one chart item stays
        /// selected.
        /// </summary>
        private void HandleGanttDGKeyDown(GanttDataGrid AGanttDG, Gantt AGanttD, KeyEventArgs e)
        {
            int row = AGanttDG.SelectedRowIndex;
            int column = AGanttDG.SelectedColumnIndex;
            GanttDataColumnCollection col = null;
            int pageCount = 0;
            if (AGanttD.RowHeight != 0) pageCount = (AGanttD.Height - AGanttD.HeaderManager.Height) / AGanttD.RowHeight;
            // The column set follows the chart's view mode: task columns in Gantt mode and
            // resource columns otherwise.
            if (AGanttD.ViewMode == Gantt.ViewModes.Gantt)
                col = AGanttDG.TaskColumns;
            else
                col = AGanttDG.ResourceColumns;
            // An out-of-range column index, such as −1 when no cell is selected, falls back to the
            // first column.
            if (!(column >= 0 && column < col.Count))
            {
                column = 0;
            }
            GanttItem item = null;

            // At row 0 the row does not change, but the selection is still applied again, which
            // keeps the grid and chart in step.
            if (e.KeyData == Keys.Up)
            {
                if (row > 0)
                {
                    row--;
                }
                AGanttD.SelectNone();
                item = AGanttD.ItemByRowIndex(row);
                if (item != null)
                {
                    AGanttD.SelectGanttItem(item);
                    AGanttD.EnsureItemVisible(item);
                }
                AGanttDG.SelectedRowIndex = row;
                AGanttDG.SelectedColumnIndex = column;
                AGanttDG.EnsureColumnVisible(col[AGanttDG.SelectedColumnIndex]);
                AGanttDG.Update();
                AGanttDG.Invalidate();
            }
            else if (e.KeyData == Keys.Down)
            {
                if (row < AGanttD.MaxRowIndex)
                {
                    row++;
                }
                AGanttD.SelectNone();
                item = AGanttD.ItemByRowIndex(row);
                if (item != null)
                {
                    AGanttD.SelectGanttItem(item);
                    AGanttD.EnsureItemVisible(item);
                }
                AGanttDG.SelectedRowIndex = row;
                AGanttDG.SelectedColumnIndex = column;
                AGanttDG.EnsureColumnVisible(col[AGanttDG.SelectedColumnIndex]);
                AGanttDG.Update();
                AGanttDG.Invalidate();
            }
            else if (e.KeyData == Keys.Right)
            {
                if (AGanttDG.SelectedColumnIndex < col.Count - 1)
                {
                    AGanttDG.SelectedColumnIndex++;
                    AGanttDG.EnsureColumnVisible(col[AGanttDG.SelectedColumnIndex]);
                    AGanttDG.Invalidate();
                }
            }
            else if (e.KeyData == Keys.Left)
            {
                if (AGanttDG.SelectedColumnIndex > 0)
                {
                    AGanttDG.SelectedColumnIndex--;
                    AGanttDG.EnsureColumnVisible(col[AGanttDG.SelectedColumnIndex]);
                    AGanttDG.Invalidate();
                }
            }
            else if (e.KeyData == Keys.Home)
            {
                if (row > 0)
                {
                    AGanttD.ScrollUp();
                    AGanttD.SelectNone();
                    item = AGanttD.ItemByRowIndex(0);
                    if (item != null)
                    {
                        AGanttD.SelectGanttItem(item);
                        AGanttD.EnsureItemVisible(item);
                    }
                    AGanttDG.SelectedRowIndex = 0;
                    AGanttDG.SelectedColumnIndex = column;
                    AGanttDG.Update();
                    AGanttDG.Invalidate();
                }
            }
            else if (e.KeyData == Keys.End)
            {
                if (row < AGanttD.MaxRowIndex)
                {
                    AGanttD.SelectNone();
                    item = AGanttD.ItemByRowIndex(AGanttD.MaxRowIndex);
                    if (item != null)
                    {
                        AGanttD.SelectGanttItem(item);
                        AGanttD.EnsureItemVisible(item);
                    }
                    AGanttDG.SelectedRowIndex = AGanttD.MaxRowIndex;
                    AGanttDG.SelectedColumnIndex = column;
                    AGanttDG.Update();
                    AGanttDG.Invalidate();
                }
            }
            else if (e.KeyData == Keys.PageUp)
            {
                if (row > 0)
                {
                    row -= pageCount;
                    if (row < 0) row = 0;
                    AGanttD.SelectNone();
                    item = AGanttD.ItemByRowIndex(row);
                    if (item != null)
                    {
                        AGanttD.SelectGanttItem(item);
                        AGanttD.EnsureItemVisible(item);
                    }
                    AGanttDG.SelectedRowIndex = row;
                    AGanttDG.SelectedColumnIndex = column;
                    AGanttDG.EnsureColumnVisible(col[AGanttDG.SelectedColumnIndex]);
                    AGanttDG.Update();
                    AGanttDG.Invalidate();
                }
            }
            else if (e.KeyData == Keys.PageDown)
            {
                if (row < AGanttD.MaxRowIndex)
                {
                    row += pageCount;
                    if (row > AGanttD.MaxRowIndex) row = AGanttD.MaxRowIndex;
                    AGanttD.SelectNone();
                    item = AGanttD.ItemByRowIndex(row);
                    if (item != null)
                    {
                        AGanttD.SelectGanttItem(item);
                        AGanttD.EnsureItemVisible(item);
                    }
                    AGanttDG.SelectedRowIndex = row;
                    AGanttDG.SelectedColumnIndex = column;
                    AGanttDG.EnsureColumnVisible(col[AGanttDG.SelectedColumnIndex]);
                    AGanttD.ScrollDown();
                    AGanttDG.Update();
                    AGanttDG.Invalidate();
                }
            }
            else if (e.KeyData == Keys.Return)
            {
                
            }
        }

        /// <summary>
        /// Both grids share one key handler; each passes its own chart.
        /// </summary>
        private void GanttDG_KeyDown(object sender, KeyEventArgs e)
        {
            HandleGanttDGKeyDown(GanttDG, GanttD, e);
        }

        /// <summary>
        /// Keeps the search box exactly as wide as the main grid.
        /// </summary>
        private void GanttDG_Resize(object sender, EventArgs e)
        {
            tbFindText.Width = GanttDG.Width;
        }

        private void GanttDGMoney_KeyDown(object sender, KeyEventArgs e)
        {
            HandleGanttDGKeyDown(GanttDGMoney, GanttDMoney, e);
        }

        /// <summary>
        /// Mirrors date changes from the money chart into the main chart. Each selected money item
        /// that is a task and has an "ind" key has its start and end copied onto the main item with
        /// the same key, inside BeginUpdateMoney/EndUpdateMoney. The host is told about StartDate
        /// and EndDate for that key even when no matching main item exists. Resource items, and
        /// items without a key, are skipped.
        /// </summary>
        private void HandleItemDateTimeChangedMoney()
        {
            GanttItem item = null;
            for (int i = 0; i < GanttDMoney.SelectedItems.Count; i++)
            {
                if (GanttDMoney.SelectedItems[i] != null)
                {
                    if (GanttDMoney.SelectedItems[i].GetProperty("ind") != null && GanttDMoney.SelectedItems[i].ItemType == GanttItemType.Task)
                    {
                        item = GetItemByID(GanttD, GanttDMoney.SelectedItems[i].GetProperty("ind").ToString());
                        if (item != null)
                        {
                            BeginUpdateMoney();
                            item.StartDate = GanttDMoney.SelectedItems[i].StartDate;
                            item.EndDate = GanttDMoney.SelectedItems[i].EndDate;
                            EndUpdateMoney();
                        }
                        m_InterfaceEvents.OnItemUpdated(GanttDMoney.SelectedItems[i].GetProperty("ind").ToString(), GetGanttItemType(GanttDMoney.SelectedItems[i]), "StartDate");
                        m_InterfaceEvents.OnItemUpdated(GanttDMoney.SelectedItems[i].GetProperty("ind").ToString(), GetGanttItemType(GanttDMoney.SelectedItems[i]), "EndDate");
                    }
                }
            }
        }

        /// <summary>
        /// Moving and resizing bars on the money chart both change dates, so both events share one
        /// handler.
        /// </summary>
        private void GanttDMoney_ItemsMoved(object sender, EventArgs e)
        {
            HandleItemDateTimeChangedMoney();
        }

        private void GanttDMoney_ItemsResized(object sender, EventArgs e)
        {
            HandleItemDateTimeChangedMoney();
        }

        /// <summary>
        /// The dates are OLE Automation values: whole days from the OLE base date, with the
        /// fraction giving the time of day. AKey goes into the "ind" property, which every lookup
        /// and host callback in this class uses.
        /// </summary>
        public void AddResourceMoney(string AResourceName, double AStartDate, double AEndDate, string AKey)
        {
            ResourceItem item = new ResourceItem();
            item.SetProperty("ind", AKey);
            item.Text = AResourceName;
            item.EndDate = DateTime.FromOADate(AEndDate);
            item.StartDate = DateTime.FromOADate(AStartDate);
            GanttDMoney.AddResource(item);
        }

        /// <summary>
        /// Edits are refused by default. One goes ahead only when the host approves the item's key,
        /// its type and the current column's key. The column key is kept in m_EditColumn, because
        /// UpdatingItem and ItemUpdated for the same edit read it later.
        /// </summary>
        private void GanttDGMoney_BeforeEdit(object sender, GanttItemCancelEventArgs e)
        {
            e.Cancel = true;
            if (m_InterfaceEvents != null && e.Item != null)
            {
                if (e.Item.GetProperty("ind") != null)
                {
                    GanttDataColumn currentColumn = GanttDGMoney.ColumnFromColumnIndex(GanttDGMoney.SelectedColumnIndex);
                    if (currentColumn != null)
                    {
                        e.Cancel = !m_InterfaceEvents.OnCanEditItem(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), currentColumn.Key);
                        m_EditColumn = currentColumn.Key;
                    }
                }
            }
        }

        /// <summary>
        /// The host decides whether to cancel. It receives the editor's text, or an empty string
        /// when no edit control exists. Items without a key, or the absence of a host, always
        /// cancel the update.
        /// </summary>
        private void GanttDGMoney_UpdatingItem(object sender, GanttItemCancelEventArgs e)
        {
            if (m_InterfaceEvents != null && e.Item != null)
            {
                if (e.Item.GetProperty("ind") != null)
                {
                    if (GanttDGMoney.EditControl == null) e.Cancel = m_InterfaceEvents.OnItemUpdating(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn, ""); else e.Cancel = m_InterfaceEvents.OnItemUpdating(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn, GanttDGMoney.EditControl.Text);
                    return;
                }
            }
            e.Cancel = true;
        }

        /// <summary>
        /// The other diagram is synchronized for the edited column first, and only then is the host
        /// told that the item changed.
        /// </summary>
        private void GanttDGMoney_ItemUpdated(object sender, GanttItemEventArgs e)
        {
            if (m_InterfaceEvents != null && e.Item != null)
            {
                if (e.Item.GetProperty("ind") != null)
                {
                    SynchronizeMoneyDiagram(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn);
                    m_InterfaceEvents.OnItemUpdated(e.Item.GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn);
                }
            }
        }

        /// <summary>
        /// An unknown resource key is ignored, and nothing changes.
        /// </summary>
        public void SetResourceCostPerHourG(Gantt AGanttD, string AResourceKey, double ACostPerHour)
        {
            ResourceItem resource = GetResourceByID(AGanttD, AResourceKey);
            if (resource != null)
            {
                resource.CostPerHour = ACostPerHour;
            }
        }

        public void SetResourceCostPerHour(string AResourceKey, double ACostPerHour)
        {
            SetResourceCostPerHourG(GanttD, AResourceKey, ACostPerHour);
        }

        public void SetResourceCostPerHourMoney(string AResourceKey, double ACostPerHour)
        {
            SetResourceCostPerHourG(GanttDMoney, AResourceKey, ACostPerHour);
        }

        /// <summary>
        /// A non-empty key gives the cost of that resource alone, or 0 when the key matches no
        /// resource. A null or empty key gives the cost of the whole project on the main chart.
        /// </summary>
        public double GetCostProject(string AResourceKey)
        {
            if (AResourceKey != null && AResourceKey != "")
            {
                ResourceItem resource = GetResourceByID(GanttD, AResourceKey);
                if (resource != null) return GanttD.CalcProjectCost(resource); else return 0;
            }
            else
            {
                return GanttD.CalcProjectCost();
            }
        }

        /// <summary>
        /// Works the same way as GetCostProject, but on the money chart's resources.
        /// </summary>
        public double GetCostProjectMoney(string AResourceKey)
        {
            if (AResourceKey != null && AResourceKey != "")
            {
                ResourceItem resource = GetResourceByID(GanttDMoney, AResourceKey);
                if (resource != null)
                {
                    return GanttDMoney.CalcProjectCost(resource);
                }
                else return 0;
            }
            else
            {
                return GanttDMoney.CalcProjectCost();
            }
        }


        /// <summary>
        /// Only indices from 1 to Count − 1 are removed, so the calendar at index 0 always stays.
        /// For example, with 3 calendars only 1 and 2 can be deleted; any other index is ignored.
        /// </summary>
        public void DeleteCalendar(int ACalIndex)
        {
            if (ACalIndex > 0 && ACalIndex < GanttD.CalendarList.Count)
            {
                GanttD.CalendarList.RemoveAt(ACalIndex);
            }
        }

        /// <summary>
        /// Returns the "ind" key of the item in the selected money-grid row, but only when that
        /// item is a resource; otherwise it returns an empty string.
        /// </summary>
        public string GetSelectedResourceMoney()
        {
            GanttItem resource = GanttDMoney.ItemByRowIndex(GanttDGMoney.SelectedRowIndex);
            if (resource != null)
            {
                if (resource.ItemType == GanttItemType.ResourceItem)
                {
                    if (resource.GetProperty("ind") != null) return resource.GetProperty("ind").ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the same as GetSelectedResourceMoney, but for the main grid and chart.
        /// </summary>
        public string GetSelectedResource()
        {
            GanttItem resource = GanttD.ItemByRowIndex(GanttDG.SelectedRowIndex);
            if (resource != null)
            {
                if (resource.ItemType == GanttItemType.ResourceItem)
                {
                    if (resource.GetProperty("ind") != null) return resource.GetProperty("ind").ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// The resource is removed from the chart's list first. RefreshResource then receives the
        /// removed item.
        /// </summary>
        public void DeleteResourceMoney(string AKey)
        {
            ResourceItem item = GetResourceByID(GanttDMoney, AKey);
            if (item != null)
            {
                GanttDMoney.Resources.Remove(item);
                RefreshResource(item);
            }
        }

        /// <summary>
        /// Gray text marks the box as showing a hint, and black marks user text; other handlers
        /// tell the two apart by ForeColor alone. m_textFilterEnabled is false only while Text is
        /// being assigned, so any handler that checks it during that change sees it switched off.
        /// </summary>
        public void SetGrayTextFinder(string AGrayText)
        {
            if (AGrayText != null && AGrayText != "")
            {
                tbFindText.ForeColor = System.Drawing.Color.Gray;
                m_textFilterEnabled = false;
                tbFindText.Text = AGrayText;
                m_textFilterEnabled = true;
            }
            else
            {
                tbFindText.ForeColor = System.Drawing.Color.Black;
                m_textFilterEnabled = false;
                tbFindText.Text = "";
                m_textFilterEnabled = true;
            }
        }

        /// <summary>
        /// An empty box gets the gray hint text back when it loses focus.
        /// </summary>
        private void tbFindText_Leave(object sender, EventArgs e)
        {
            if (tbFindText.Text=="" || tbFindText.Text==null)
            {
                SetGrayTextFinder("Поиск");
            }
        }

        /// <summary>
        /// On entry a shown hint is cleared and the colour turns black, and the picture box is
        /// hidden if it is visible.
        /// </summary>
        private void tbFindText_Enter(object sender, EventArgs e)
        {
            if (tbFindText.ForeColor != System.Drawing.Color.Black)
            {
                SetGrayTextFinder("");
            }
            if (pbGanttPicture.Visible)
                pbGanttPicture.Visible = false;
        }

        /// <summary>
        /// Always reads the main grid, even while the money pair is shown.
        /// </summary>
        public int GetSelectedRowIndex()
        {
            return GanttDG.SelectedRowIndex;
        }

        /// <summary>
        /// Uses the money pair when its chart is visible and the main pair otherwise. It returns
        /// null, not an empty string, when the row has no item or the item has no key.
        /// </summary>
        public string GetSelectedItemInDG()
        {
            GanttItem item = null;
            if (GanttDMoney.Visible)
                item = GanttDMoney.ItemByRowIndex(GanttDGMoney.SelectedRowIndex);
            else
                item = GanttD.ItemByRowIndex(GanttDG.SelectedRowIndex);
            if (item != null)
            {
                if (item.GetProperty("ind") != null)
                    return item.GetProperty("ind").ToString();
            }
            return null;
        }

        /// <summary>
        /// Add and Subtract are the keypad plus and minus keys; because KeyData is compared, any
        /// modifier held with them stops the zoom.
        /// </summary>
        private void GanttD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Add)
                GanttD.ZoomIn();
            else if (e.KeyData == Keys.Subtract)
                GanttD.ZoomOut();
        }

        private void GanttDMoney_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Add)
                GanttDMoney.ZoomIn();
            else if (e.KeyData == Keys.Subtract)
                GanttDMoney.ZoomOut();
        }

        /// <summary>
        /// Only invalidates the main chart and grid, so they repaint later. RefreshAll repaints
        /// both charts at once.
        /// </summary>
        public void RepaintGantt()
        {
            GanttD.Invalidate();
            GanttDG.Invalidate();
        }

        /// <summary>
        /// Passes grid row changes on to the host, when one is attached.
        /// </summary>
        private void GanttDG_SelectedRowIndexChanged(object sender, System.EventArgs e)
        {
            if (m_InterfaceEvents != null)
            {
                m_InterfaceEvents.OnSelectedRowIndexChanged();
            }
        }

        /// <summary>
        /// When the dialog is cancelled, nothing is printed. On OK the printer settings chosen in
        /// the dialog are copied onto the document before Print.
        /// </summary>
        public void PrintGantt()
        {
            GanttPrintDialog.Document = printGanttDocument;
            if (GanttPrintDialog.ShowDialog(this) == DialogResult.OK)
            {
                printGanttDocument.PrinterSettings = GanttPrintDialog.PrinterSettings;
                printGanttDocument.Print();
            }
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
        }
        /// <summary>
        /// ShowDialog blocks until the preview closes, so m_PreviewOpened is true exactly while the
        /// preview is open. m_FirstPrint is set again before each preview, and the print range is
        /// reset to all pages.
        /// </summary>
        public void PrintGanttPreview()
        {
            m_FirstPrint = true;
            m_PreviewOpened = true;
            printGanttDocument.PrinterSettings.PrintRange=PrintRange.AllPages;
            GanttPrintPreviewDialog.ShowIcon = false;
            GanttPrintPreviewDialog.ShowDialog(this);
            m_PreviewOpened = false;
        }
        /// <summary>
        /// Only stores the values in m_PrintParams for a later print or preview. The two range
        /// dates are converted from OLE Automation values.
        /// </summary>
        public void SetPrintParams(bool APrintAll, bool APrintTable, int AScale, double AStartDateRange, double AEndDateRange, string APages, bool AEverywhereHeaders, bool APageIndeces, bool AHeader, string AProjectNameText, string AProjectDescriptionText, string AProjectOrganizationNameText, bool AOnePageToAll)
        {
            m_PrintParams.PrintAll = APrintAll;
            m_PrintParams.PrintTable = APrintTable;
            m_PrintParams.Scale = AScale;
            m_PrintParams.StartDateRange = DateTime.FromOADate(AStartDateRange);
            m_PrintParams.EndDateRange = DateTime.FromOADate(AEndDateRange);
            m_PrintParams.Pages = APages;
            m_PrintParams.EverywhereHeaders = AEverywhereHeaders;
            m_PrintParams.PageIndeces = APageIndeces;
            m_PrintParams.Header = AHeader;
            m_PrintParams.ProjectNameText = AProjectNameText;
            m_PrintParams.ProjectDescriptionText = AProjectDescriptionText;
            m_PrintParams.ProjectOrganizationNameText = AProjectOrganizationNameText;
            m_PrintParams.OnePageToAll = AOnePageToAll;
        }

        /// <summary>
        /// Takes the AIndex-th task assigned to a money-chart resource and scans that task's
        /// resource relations for the one pointing back at this resource; if several match, the
        /// last one supplies AUnit. It returns the task's "ind" key, or an empty string. AUnit is
        /// set on every path, as an out parameter requires: it is 0 when the key is unknown, the
        /// index is out of range or no relation matches.
        /// </summary>
        public string GetAssignedTaskByIndexMoney(string AKey, int AIndex, out double AUnit)
        {
            ResourceItem resource = GetResourceByID(GanttDMoney, AKey);
            ResourceRelation resRel = null;
            if (resource != null)
            {
                if (AIndex >= 0 && AIndex < resource.AssignedTasks.Length)
                {
                    for (int i = 0; i < resource.AssignedTasks[AIndex].Resources.Count; i++)
                    {
                        if (resource.AssignedTasks[AIndex].Resources[i].Resource == resource)
                            resRel = resource.AssignedTasks[AIndex].Resources[i];
                    }
                    if (resRel != null) AUnit = resRel.Unit; else AUnit = 0;
                    if (resource.AssignedTasks[AIndex].GetProperty("ind") != null) return resource.AssignedTasks[AIndex].GetProperty("ind").ToString();
                    return "";
                }
            }
            AUnit = 0;
            return "";
        }

        /// <summary>
        /// Returns the main chart task's stored PercentDone unchanged. It returns 0 for an unknown
        /// key or for an item that is not a task.
        /// </summary>
        public double GetTaskPercentDone(string AKey)
        {
            GanttItem item = GetItemByID(GanttD, AKey);
            if (item != null)
            {
                if (item is TaskItem)
                {
                    return (item as TaskItem).PercentDone;
                }
            }
            return 0;
        }

        /// <summary>
        /// Takes a percentage and stores a fraction, so 50 is stored as 0.5. Both charts are
        /// updated only when the key is found in both and both items are tasks; otherwise neither
        /// changes.
        /// </summary>
        public void SetTaskPercentDone(string AKey, double ANewPercent)
        {
            GanttItem item = GetItemByID(GanttD, AKey);
            GanttItem itemMoney = GetItemByID(GanttDMoney, AKey);
            if (item != null && itemMoney!=null)
            {
                if (item is TaskItem && itemMoney is TaskItem)
                {
                    (item as TaskItem).PercentDone = ANewPercent / 100;
                    (itemMoney as TaskItem).PercentDone = ANewPercent / 100;
                }
            }
        }

        /// <summary>
        /// Control.Refresh invalidates both charts and repaints them at once.
        /// </summary>
        public void RefreshAll()
        {
            GanttD.Refresh();
            GanttDMoney.Refresh();
        }

        public bool IsFindTextFocused()
        {
            return tbFindText.Focused;
        }

        public void SetFindTextFocus()
        {
            tbFindText.Focus();
        }

        private void GanttPrintPreviewDialog_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// While the hint is shown, the first keystroke clears it, so the typed character goes into
        /// an empty box instead of after the hint.
        /// </summary>
        private void tbFindText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (tbFindText.ForeColor != System.Drawing.Color.Black)
            {
                SetGrayTextFinder("");
            }
        }
    }
}
