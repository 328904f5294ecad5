/*
 * Exposes two Gantt charts, GanttD and GanttDMoney, to a host through string keys, and keeps many
 * of their settings in step. Items and resources are found by comparing their "ind" property with
 * the key, and calendars are kept at matching indexes in both charts. Grid and chart events go to
 * m_InterfaceEvents, which decides whether edits, moves and resizes may proceed; when no events
 * object is set, these actions are cancelled. After a mouse move or resize, dates from the
 * selected tasks in GanttD are copied to the matching GanttDMoney tasks before the host is told.
 * BeginUpdate suspends layout on both charts, and EndUpdate re-lays out, zooms to fit and resumes
 * each one.
 */
using RemObjects.Hydra;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GanttPlugin
{
	public partial class HdrVPluginGantt : VisualPlugin, IGanttInterface, RemObjects.Hydra.CrossPlatform.IHYCrossPlatformInterface
	{
		/// <summary>
		/// Scans the resources in order and returns the first whose "ind" text equals the key by an
		/// ordinal, case-sensitive comparison, so with duplicate keys the first one wins. A null or
		/// empty key returns null without scanning, and resources with no "ind" are skipped.
		/// </summary>
		public KS.Gantt.ResourceItem GetResourceByID(KS.Gantt.Gantt AGanttD, string AResourceKey)
		{
			int i;
			if ((AResourceKey != null) && (AResourceKey != ""))
				for (i = 0; i < AGanttD.Resources.Count; ++i)
					if (AGanttD.Resources[i].GetProperty("ind") != null)
						if (AGanttD.Resources[i].GetProperty("ind").ToString().Equals(AResourceKey, StringComparison.Ordinal))
							return AGanttD.Resources[i];
			return null;
		}

		/// <summary>
		/// Maps host codes to types: 0 is Labor, 1 is Cost, 2 is Material and 3 is Units. Any other
		/// code falls back to Labor, and an unknown key changes nothing.
		/// </summary>
		private void SetResourceTypeG(KS.Gantt.Gantt AGanttD, string AResourceKey, int AResourceType)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(AGanttD, AResourceKey);
			if (RI != null)
			{
				switch (AResourceType)
				{
					case 0:
						RI.ResourceType = KS.Gantt.ResourceTypes.Labor;
						break;
					case 1:
						RI.ResourceType = KS.Gantt.ResourceTypes.Cost;
						break;
					case 2:
						RI.ResourceType = KS.Gantt.ResourceTypes.Material;
						break;
					case 3:
						RI.ResourceType = KS.Gantt.ResourceTypes.Units;
						break;
					default:
						RI.ResourceType = KS.Gantt.ResourceTypes.Labor;
						break;
				}
			}
		}

		/// <summary>
		/// SetDefaultStyles runs first because the overrides below would be replaced if it ran
		/// after them. The visible window spans one month before to one month after the current
		/// time. Both column lists are left empty, and AllowItemAddNew is false, so rows cannot be
		/// added from the grid.
		/// </summary>
		private void SetGanttDefaults(KS.Gantt.Gantt AGanttD, KS.Gantt.GanttDataGrid AGanttDG)
		{
			AGanttD.SetDefaultStyles();
			AGanttD.RelationLineStyle.Color = Color.Blue;
			AGanttD.WeekendFormatStyle.BackgroundStyle.Gradient = false;
			AGanttD.WeekendFormatStyle.BackgroundStyle.Color = Color.LightCyan;
			AGanttD.WeekendFormatStyle.BackgroundStyle.ColorEffect = Color.LightCyan;
			AGanttD.DefaultDurationType = KS.Gantt.TaskItem.DurationTypes.WorkingHours;
			AGanttD.DefaultTaskType = KS.Gantt.TaskItem.TaskTypes.Normal;
			AGanttD.Granularity = KS.Gantt.Granularities.Day;
			AGanttD.ResourceViewFilter = KS.Gantt.Gantt.ResourceViewFilters.DisplayGantt;
			AGanttD.GridLines = false;
			AGanttD.ItemTextDisplay = KS.Gantt.Gantt.ItemTextDisplayModes.Right;
			AGanttD.BarHeight = 12;
			AGanttD.RowHeight = 24;
			AGanttD.ShowIcons = false;
			AGanttD.StartDate = DateTime.Now.AddMonths(-1);
			AGanttD.EndDate = DateTime.Now.AddMonths(1);
			AGanttD.DurationSuffix = "д";
			AGanttD.WeekPrefix = "НД";
			AGanttDG.BackColor = Color.White;
			AGanttDG.SelectionMode = KS.Gantt.GanttDataGrid.GanttDataGridSelectionModes.ItemSelected;
			AGanttDG.TaskColumns.Clear();
			AGanttDG.ResourceColumns.Clear();
			AGanttD.AllowItemAddNew = false;
		}

		/// <summary>
		/// Acts only when the key resolves to a TaskItem in both charts; if either lookup fails or
		/// gives a non-task, neither chart changes. The money chart copies the type already set on
		/// the main chart, so both always end up with the same type, including the Normal fallback
		/// for unknown codes.
		/// </summary>
		public void SetTaskType(string AKey, int ATaskType)
		{
			KS.Gantt.GanttItem GI = GetItemByID(GanttD, AKey);
			KS.Gantt.GanttItem GIM = GetItemByID(GanttDMoney, AKey);
			KS.Gantt.TaskItem TI;
			KS.Gantt.TaskItem TIM;
			if ((GI != null) && (GIM != null))
			{
				if ((GI is KS.Gantt.TaskItem) && (GIM is KS.Gantt.TaskItem))
				{
					TI = GI as KS.Gantt.TaskItem;
					TIM = GIM as KS.Gantt.TaskItem;
					switch (ATaskType)
					{
						case 0:
							TI.TaskType = KS.Gantt.TaskItem.TaskTypes.Normal;
							break;
						case 1:
							TI.TaskType = KS.Gantt.TaskItem.TaskTypes.Milestone;
							break;
						case 2:
							TI.TaskType = KS.Gantt.TaskItem.TaskTypes.Critical;
							break;
						case 3:
							TI.TaskType = KS.Gantt.TaskItem.TaskTypes.Summary;
							break;
						default:
							TI.TaskType = KS.Gantt.TaskItem.TaskTypes.Normal;
							break;
					}
					TIM.TaskType = TI.TaskType;
				}
			}
		}

		/// <summary>
		/// Text goes to the host only when an events object exists and m_textFilterEnabled is true;
		/// otherwise typing is not reported.
		/// </summary>
		private void tbFindText_TextChanged(object sender, EventArgs e)
		{
			if (!((m_InterfaceEvents == null) || !m_textFilterEnabled))
				m_InterfaceEvents.OnFilterTextChanged(tbFindText.Text);
		}

		/// <summary>
		/// A null argument becomes an empty box, and an empty box is handed to SetGrayTextFinder to
		/// show its placeholder.
		/// </summary>
		public void SetFindText(string AText)
		{
			if (AText == null)
				tbFindText.Text = "";
			else
				tbFindText.Text = AText;
			if (tbFindText.Text == "") SetGrayTextFinder("Поиск");
		}

		public string GetFindText()
		{
			return tbFindText.Text;
		}

		public int GetTasksCount()
		{
			return GanttD.Tasks.Count;
		}

		/// <summary>
		/// Filters only in Gantt view, where it makes every resource visible and returns the "ind"
		/// of the first visible task that has one, or "" if there is none. For example, with AText
		/// "road" and tasks "Main Road" and "Bridge", the first task is shown and its key is
		/// returned, while the second is hidden. In Resources view everything is made visible and
		/// "" is returned; in other view modes nothing changes.
		/// </summary>
		public string FindByText(string AText)
		{
			string res = "";
			int i;
			bool vis;
			bool first;
			if (GanttD.ViewMode == KS.Gantt.Gantt.ViewModes.Gantt)
			{
				for (i = 0; i < GanttD.Resources.Count; ++i)
					GanttD.Resources[i].Visible = true;
				first = false;
				for (i = 0; i < GanttD.Tasks.Count; ++i)
				{
					// A gray box counts as the placeholder state, so no filtering is applied even
					// if AText is set. Otherwise the match is a case-insensitive substring test,
					// using ToLower on both strings.
					if (tbFindText.ForeColor == Color.Gray) vis = true;
					else if (AText == null) vis = true;
					else if (AText == "") vis = true;
					else if (GanttD.Tasks[i].Text.ToLower().IndexOf(AText.ToLower()) >= 0) vis = true; else vis = false;
					GanttD.Tasks[i].Visible = vis;
					if (!first && (res == "") && vis)
						if (GanttD.Tasks[i].GetProperty("ind") != null)
						{
							res = GanttD.Tasks[i].GetProperty("ind").ToString();
							first = true;
						}
				}
			}
			else if (GanttD.ViewMode == KS.Gantt.Gantt.ViewModes.Resources)
			{
				for (i = 0; i < GanttD.Tasks.Count; ++i)
					GanttD.Tasks[i].Visible = true;
				for (i = 0; i < GanttD.Resources.Count; ++i)
					GanttD.Resources[i].Visible = true;
				return res;
			}
			return res;
		}

		/// <summary>
		/// The m_tc comparer decides what each condition value means. Only the main chart's tasks
		/// are sorted.
		/// </summary>
		public void SortTasksBy(int ACondition)
		{
			m_tc.Condition = ACondition;
			GanttD.Tasks.Sort(m_tc);
		}

		/// <summary>
		/// Sorts only the main chart's resources, using the m_rc comparer.
		/// </summary>
		public void SortResourcesBy(int ACondition)
		{
			m_rc.Condition = ACondition;
			GanttD.Resources.Sort(m_rc);
		}

		/// <summary>
		/// Both the grid and the chart selection are cleared first, so the item becomes the only
		/// selection. DeepItem is used for both selecting and scrolling into view.
		/// </summary>
		public void SetItemFocus(string AKey)
		{
			KS.Gantt.GanttItem GI = GetItemByID(GanttD, AKey);
			if (GI != null)
			{
				GanttDG.ResetSelection();
				GanttD.SelectNone();
				GanttDG.SelectItem(GI.DeepItem);
				GanttD.EnsureItemVisible(GI.DeepItem);
			}
		}

		/// <summary>
		/// An unknown row index gives null and leaves the selection as it is. The empty
		/// BeginUpdate/EndUpdate pair forces AutoMoveItems and ZoomToFit on both charts.
		/// </summary>
		public void SelectItemDGRow(int ARowIndex)
		{
			KS.Gantt.GanttItem GI = GanttD.ItemByRowIndex(ARowIndex);
			if (GI != null)
			{
				GanttDG.ResetSelection();
				GanttD.SelectNone();
				GanttDG.SelectItem(GI);
				BeginUpdate();
				EndUpdate();
			}
		}

		/// <summary>
		/// A null selection collection counts as zero.
		/// </summary>
		public int GetCountSelected()
		{
			if (GanttD.SelectedItems != null) return GanttD.SelectedItems.Count; else return 0;
		}

		/// <summary>
		/// Meant to be used together with GetCountSelected. Returns "" for an out-of-range index, a
		/// null entry or an item without "ind".
		/// </summary>
		public string GetSelectedItemByIndex(int AItemIndex)
		{
			if (GanttD.SelectedItems != null)
				if ((AItemIndex >= 0) && (AItemIndex < GanttD.SelectedItems.Count))
					if (GanttD.SelectedItems[AItemIndex] != null)
						if ((GanttD.SelectedItems[AItemIndex]).GetProperty("ind") != null)
							return (GanttD.SelectedItems[AItemIndex]).GetProperty("ind").ToString();
			return "";
		}

		/// <summary>
		/// The key is looked up in the given chart, but the selection is always applied to GanttD
		/// and its grid GanttDG.
		/// </summary>
		public void SetResourceFocusG(KS.Gantt.Gantt AGanttD, string AKey)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(AGanttD, AKey);
			if (RI != null)
			{
				GanttD.SelectGanttItem(RI);
				GanttDG.SelectItem(RI);
			}
		}

		public void SetResourceFocus(string AKey)
		{
			SetResourceFocusG(GanttD, AKey);
		}

		/// <summary>
		/// Suspends layout on the money chart only and must be paired with EndUpdateMoney.
		/// </summary>
		private void BeginUpdateMoney()
		{
			GanttDMoney.SuspendItemLayout();
		}

		private void EndUpdateMoney()
		{
			GanttDMoney.AutoMoveItems();
			GanttDMoney.ZoomToFit();
			GanttDMoney.ResumeItemLayout();
		}

		/// <summary>
		/// Must be paired with EndUpdate, which resumes both charts.
		/// </summary>
		public void BeginUpdate()
		{
			GanttD.SuspendItemLayout();
			GanttDMoney.SuspendItemLayout();
		}

		/// <summary>
		/// For each chart, AutoMoveItems and ZoomToFit run while layout is still suspended, and
		/// ResumeItemLayout comes last.
		/// </summary>
		public void EndUpdate()
		{
			GanttD.AutoMoveItems();
			GanttD.ZoomToFit();
			GanttD.ResumeItemLayout();
			GanttDMoney.AutoMoveItems();
			GanttDMoney.ZoomToFit();
			GanttDMoney.ResumeItemLayout();
		}

		private void tbFindText_MouseDown(object sender, MouseEventArgs e)
		{
			tbFindText.Focus();
		}

		/// <summary>
		/// Starts out cancelled, so an edit is refused unless a host exists, the item has "ind" and
		/// a column is selected; in that case the host decides. m_EditColumn keeps the column key
		/// for GanttDG_UpdatingItem, and it is stored even when the host refuses.
		/// </summary>
		private void GanttDG_BeforeEdit(object sender, KS.Gantt.GanttItemCancelEventArgs e)
		{
			e.Cancel = true;
			KS.Gantt.GanttDataColumn Column;
			if ((m_InterfaceEvents != null) && (e.Item != null))
				if ((e.Item).GetProperty("ind") != null)
				{
					Column = GanttDG.ColumnFromColumnIndex(GanttDG.SelectedColumnIndex);
					if (Column != null)
					{
						e.Cancel = !m_InterfaceEvents.OnCanEditItem((e.Item).GetProperty("ind").ToString(), GetGanttItemType(e.Item), Column.Key);
						m_EditColumn = Column.Key;
					}
				}
		}

		/// <summary>
		/// Moving is refused unless the host returns true from OnCanMovingItems; with no events
		/// object, it stays refused.
		/// </summary>
		private void GanttD_BeforeMovingItems(object sender, KS.Gantt.GanttCancelEventArgs e)
		{
			e.Cancel = true;
			if (m_InterfaceEvents != null)
			{
				e.Cancel = !m_InterfaceEvents.OnCanMovingItems();
			}
		}

		/// <summary>
		/// Follows the same rule as moving, using the host's OnCanResizingItems.
		/// </summary>
		private void GanttD_BeforeResizingItems(object sender, KS.Gantt.GanttCancelEventArgs e)
		{
			e.Cancel = true;
			if (m_InterfaceEvents != null)
			{
				e.Cancel = !m_InterfaceEvents.OnCanResizingItems();
			}
		}

		/// <summary>
		/// The host's return value becomes Cancel as it is, so true rejects the update. The host
		/// gets the edit control's text, or "" when there is no edit control, along with the column
		/// key saved in BeforeEdit. Items with no host or no "ind" are rejected.
		/// </summary>
		private void GanttDG_UpdatingItem(object sender, KS.Gantt.GanttItemCancelEventArgs e)
		{
			if ((m_InterfaceEvents != null) && (e.Item != null))
			{
				if ((e.Item).GetProperty("ind") != null)
				{
					if (GanttDG.EditControl == null)
						e.Cancel = m_InterfaceEvents.OnItemUpdating((e.Item).GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn, ""); else
						e.Cancel = m_InterfaceEvents.OnItemUpdating((e.Item).GetProperty("ind").ToString(), GetGanttItemType(e.Item), m_EditColumn, GanttDG.EditControl.Text);
					return;
				}
			}
			e.Cancel = true;
		}

		private void ItemMouseEdited()
		{
			if (m_InterfaceEvents != null) m_InterfaceEvents.OnSomeItemsMouseEdited();
		}

		/// <summary>
		/// Each selected task that has "ind" gets its start and end dates copied to the money-chart
		/// item with the same key. Each copy is wrapped in its own suspend and resume of the money
		/// chart. The host is then sent StartDate and EndDate updates, even when no money item
		/// matched. With no events object, nothing is copied or reported.
		/// </summary>
		private void HandleItemDateTimeChanged()
		{
			KS.Gantt.GanttItem GI = null;
			for (int i = 0; i < GanttD.SelectedItems.Count; ++i)
				if (GanttD.SelectedItems[i] != null)
					if ((m_InterfaceEvents != null) && ((GanttD.SelectedItems[i]).GetProperty("ind") != null) && ((GanttD.SelectedItems[i]).ItemType == KS.Gantt.GanttItemType.Task))
					{
						GI = GetItemByID(GanttDMoney, (GanttD.SelectedItems[i]).GetProperty("ind").ToString());
						if (GI != null)
						{
							BeginUpdateMoney();
							GI.StartDate = GanttD.SelectedItems[i].StartDate;
							GI.EndDate = GanttD.SelectedItems[i].EndDate;
							EndUpdateMoney();
						}
						m_InterfaceEvents.OnItemUpdated((GanttD.SelectedItems[i]).GetProperty("ind").ToString(), GetGanttItemType(GanttD.SelectedItems[i]), "StartDate");
						m_InterfaceEvents.OnItemUpdated((GanttD.SelectedItems[i]).GetProperty("ind").ToString(), GetGanttItemType(GanttD.SelectedItems[i]), "EndDate");
					}
		}

		/// <summary>
		/// Dates are synced and reported per item first, and then a single general mouse-edit
		/// notice is sent.
		/// </summary>
		private void GanttD_ItemsResized(object sender, EventArgs e)
		{
			HandleItemDateTimeChanged();
			ItemMouseEdited();
		}

		private void GanttD_ItemsMoved(object sender, EventArgs e)
		{
			HandleItemDateTimeChanged();
			ItemMouseEdited();
		}

		/// <summary>
		/// Returns "" for an out-of-range index or a task without "ind"; the two methods below
		/// follow the same rule for resources.
		/// </summary>
		public string GetTaskByIndex(int AIndex)
		{
			if ((AIndex >= 0) && (AIndex < GanttD.Tasks.Count))
				if ((GanttD.Tasks[AIndex]).GetProperty("ind") != null)
					return (GanttD.Tasks[AIndex]).GetProperty("ind").ToString();
			return "";
		}

		public string GetResourceByIndex(int AIndex)
		{
			if ((AIndex >= 0) && (AIndex < GanttD.Resources.Count))
				if ((GanttD.Resources[AIndex]).GetProperty("ind") != null)
					return (GanttD.Resources[AIndex]).GetProperty("ind").ToString();
			return "";
		}

		public string GetResourceMoneyByIndex(int AIndex)
		{
			if ((AIndex >= 0) && (AIndex < GanttDMoney.Resources.Count))
				if ((GanttDMoney.Resources[AIndex]).GetProperty("ind") != null)
					return (GanttDMoney.Resources[AIndex]).GetProperty("ind").ToString();
			return "";
		}

		public int GetCalendarCount()
		{
			return GanttD.CalendarList.Count;
		}

		/// <summary>
		/// Returns "" for an out-of-range index.
		/// </summary>
		public string GetCalendarName(int AIndex)
		{
			if ((AIndex >= 0) && (AIndex < GanttD.CalendarList.Count))
			{
				return GanttD.CalendarList[AIndex].Text;
			}
			else return "";
		}

		/// <summary>
		/// Makes a separate Calendar object for each chart, each with empty WorkingDays, so both
		/// lists grow together and keep their indexes aligned. The returned index is based on
		/// GanttD; for example, with two calendars already present it returns 2.
		/// </summary>
		public int AddCalendar(string AName, string ADescription)
		{
			KS.Gantt.Calendars.Calendar CAL = new KS.Gantt.Calendars.Calendar();
			CAL.Text = AName;
			CAL.Description = ADescription;
			CAL.WorkingDays = new KS.Gantt.Calendars.WorkingDays();
			GanttD.CalendarList.Add(CAL);
			CAL = new KS.Gantt.Calendars.Calendar();
			CAL.Text = AName;
			CAL.Description = ADescription;
			CAL.WorkingDays = new KS.Gantt.Calendars.WorkingDays();
			GanttDMoney.CalendarList.Add(CAL);
			return GanttD.CalendarList.Count - 1;
		}

		/// <summary>
		/// The index is checked only against GanttD's list and is then used for both charts.
		/// </summary>
		public void AddCalendarException(int ACalendarIndex, double ADate, bool AWorkingDay)
		{
			if ((ACalendarIndex >= 0) && (ACalendarIndex < GanttD.CalendarList.Count))
			{
				AddCalendarException(GanttD, ACalendarIndex, ADate, AWorkingDay);
				AddCalendarException(GanttDMoney, ACalendarIndex, ADate, AWorkingDay);
			}
		}

		/// <summary>
		/// ADate is an OLE Automation date, whose fractional part is the time of day. Every
		/// exception gets one working-hour span from 0 to 24 whatever AWorkingDay is, and missing
		/// collections are created on demand.
		/// </summary>
		private void AddCalendarException(KS.Gantt.Gantt AGantt, int ACalendarIndex, double ADate, bool AWorkingDay)
		{
			KS.Gantt.Calendars.CalendarException CE = new KS.Gantt.Calendars.CalendarException();
			CE.Date = DateTime.FromOADate(ADate);
			CE.IsWorkingDay = AWorkingDay;
			if (CE.WorkingHours == null) CE.WorkingHours = new KS.Gantt.Calendars.WorkingHourCollection();
			CE.WorkingHours.Add(new KS.Gantt.Calendars.WorkingHour(0, 24));
			if (AGantt.CalendarList[ACalendarIndex].Exceptions == null) AGantt.CalendarList[ACalendarIndex].Exceptions = new KS.Gantt.Calendars.CalendarExceptionCollection();
			AGantt.CalendarList[ACalendarIndex].Exceptions.Add(CE);
		}

		/// <summary>
		/// An index in range clears that calendar in both charts, -1 clears both default calendars,
		/// and any other value is ignored.
		/// </summary>
		public void ClearCalendarExceptions(int ACalendarIndex)
		{
			if ((ACalendarIndex >= 0) && (ACalendarIndex < GanttD.CalendarList.Count))
			{
				if (GanttD.CalendarList[ACalendarIndex].Exceptions != null) GanttD.CalendarList[ACalendarIndex].Exceptions.Clear();
				if (GanttDMoney.CalendarList[ACalendarIndex].Exceptions != null) GanttDMoney.CalendarList[ACalendarIndex].Exceptions.Clear();
			}
			else
				if (ACalendarIndex == -1)
			{
				if (GanttD.DefaultCalendar.Exceptions != null) GanttD.DefaultCalendar.Exceptions.Clear();
				if (GanttDMoney.DefaultCalendar.Exceptions != null) GanttDMoney.DefaultCalendar.Exceptions.Clear();
			}
		}

		/// <summary>
		/// Adds the skill only to the main chart's resource, and an unknown key is ignored.
		/// </summary>
		public void AddSkill(string AResourceKey, string ADescription, double AProductivity, string AText)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(GanttD, AResourceKey);
			if (RI != null)
			{
				KS.Gantt.SkillItem Skill = new KS.Gantt.SkillItem(AText);
				Skill.Description = ADescription;
				Skill.Productivity = AProductivity;
				RI.Skills.Add(Skill);
			}
		}

		/// <summary>
		/// Returns 0 when the key is not found.
		/// </summary>
		public int GetAssignedTaskCountG(KS.Gantt.Gantt AGanttD, string AResourceKey)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(AGanttD, AResourceKey);
			if (RI != null)
			{
				return RI.AssignedTasks.Length;
			}
			else return 0;
		}

		public int GetAssignedTaskCount(string AResourceKey)
		{
			return GetAssignedTaskCountG(GanttD, AResourceKey);
		}

		public int GetAssignedTaskCountMoney(string AResourceKey)
		{
			return GetAssignedTaskCountG(GanttDMoney, AResourceKey);
		}

		/// <summary>
		/// The resource and the item are both looked up in the same chart. Only a TaskItem takes
		/// the resource, with AUnit as the units, and anything else is ignored.
		/// </summary>
		public void AssignTaskG(KS.Gantt.Gantt AGanttD, string AResourceKey, string ATaskKey, double AUnit)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(AGanttD, AResourceKey);
			KS.Gantt.GanttItem GI = GetItemByID(AGanttD, ATaskKey);
			if ((RI != null) && (GI != null))
			{
				if (GI is KS.Gantt.TaskItem)
				{
					(GI as KS.Gantt.TaskItem).AddResource(RI, AUnit);
				}
			}
		}

		public void AssignTask(string AResourceKey, string ATaskKey, double AUnit)
		{
			AssignTaskG(GanttD, AResourceKey, ATaskKey, AUnit);
		}

		public void AssignTaskMoney(string AResourceKey, string ATaskKey, double AUnit)
		{
			AssignTaskG(GanttDMoney, AResourceKey, ATaskKey, AUnit);
		}

		/// <summary>
		/// Counts tasks on the main chart only, and returns 0 for an unknown key.
		/// </summary>
		public int GetResourceTaskCount(string AResourceKey)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(GanttD, AResourceKey);
			if (RI != null) return RI.AssignedTasks.Length; else return 0;
		}

		/// <summary>
		/// Returns "" for an unknown resource, an out-of-range index, a null entry or a task
		/// without "ind".
		/// </summary>
		public string GetResourceTaskByIndex(string AResourceKey, int AIndex)
		{
			KS.Gantt.ResourceItem RI = GetResourceByID(GanttD, AResourceKey);
			if (RI != null)
			{
				if ((AIndex >= 0) && (AIndex < RI.AssignedTasks.Length))
					if (RI.AssignedTasks[AIndex] != null)
						if ((RI.AssignedTasks[AIndex]).GetProperty("ind") != null)
							return (RI.AssignedTasks[AIndex]).GetProperty("ind").ToString();
			}
			return "";
		}

		/// <summary>
		/// FromWin32 reads a COLORREF, which stores red in the low byte, so 0x0000FF gives red.
		/// </summary>
		public void SetDeadlinedColor(int ABackColor)
		{
			m_DeadlinedStyle.BackgroundStyle.Color = ColorTranslator.FromWin32(ABackColor);
		}

		public int GetResourceMoneyCount()
		{
			return GanttDMoney.Resources.Count;
		}

		public void SetResourceType(string AResourceKey, int AResourceType)
		{
			SetResourceTypeG(GanttD, AResourceKey, AResourceType);
		}

		public void SetResourceTypeMoney(string AResourceKey, int AResourceType)
		{
			SetResourceTypeG(GanttDMoney, AResourceKey, AResourceType);
		}

		public int GetResourceCount()
		{
			return GanttD.Resources.Count;
		}

		/// <summary>
		/// Checks only the main chart.
		/// </summary>
		public bool IsItemExists(string AItemKey)
		{
			return GetItemByID(GanttD, AItemKey) != null;
		}

		/// <summary>
		/// Deletes from the main chart first and then from the money chart.
		/// </summary>
		public void DeleteItemByRecordID(string ARecordID)
		{
			DeleteItemByRecordIDG(GanttD, ARecordID);
			DeleteItemByRecordIDG(GanttDMoney, ARecordID);
		}

		public void DeleteItem(string AKey)
		{
			DeleteItemG(GanttD, AKey);
			DeleteItemG(GanttDMoney, AKey);
		}
	}
}
