// Replacement for the KS.Gantt chart library (no registry serves it): the items a chart holds
// (tasks, groups, resources), their keyed properties, relations and resource assignments.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using KS.Gantt.Calendars;
using Calendar = KS.Gantt.Calendars.Calendar;

namespace KS.Gantt
{
    public enum GanttItemType { Task, Group, Milestone, ResourceItem }
    public enum Granularities { Day }
    public enum DateRules { StartDateFlexible }
    public enum ResourceTypes { Labor, Cost, Material, Units }
    public enum TaskRelationModes { Hard, Soft }
    public enum TaskRelationTypes { Finish_to_Start, Start_to_Start, Finish_to_Finish, Start_to_Finish }

    /// <summary>
    /// A keyed store of values; a missing key reads as null.
    /// </summary>
    public class BaseItemTextProperties
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public object GetProperty(string AKey)
        {
            object lValue;
            if (AKey != null && m_Properties.TryGetValue(AKey, out lValue))
                return lValue;
            return null;
        }

        public void SetProperty(string AKey, object AValue)
        {
            m_Properties[AKey] = AValue;
            Changed();
        }

        /// <summary>
        /// Every value that is a string, a date, a boolean or a number, with its type.
        /// </summary>
        public string GetPropertiesXML()
        {
            XElement lRoot = new XElement("Properties");
            foreach (KeyValuePair<string, object> lPair in m_Properties)
            {
                TypeCode lType = lPair.Value == null ? TypeCode.Empty : Type.GetTypeCode(lPair.Value.GetType());
                if (lType == TypeCode.Empty || lType == TypeCode.Object || lType == TypeCode.DBNull)
                    continue;
                string lText = lPair.Value is DateTime
                    ? ((DateTime)lPair.Value).ToString("o", CultureInfo.InvariantCulture)
                    : Convert.ToString(lPair.Value, CultureInfo.InvariantCulture);
                lRoot.Add(new XElement("Property", new XAttribute("Key", lPair.Key), new XAttribute("Type", lType), lText));
            }
            return lRoot.ToString();
        }

        public void SetPropertiesXML(string AXml)
        {
            foreach (XElement lProperty in XElement.Parse(AXml).Elements("Property"))
            {
                TypeCode lType = (TypeCode)Enum.Parse(typeof(TypeCode), (string)lProperty.Attribute("Type"));
                object lValue = lType == TypeCode.DateTime
                    ? DateTime.Parse(lProperty.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                    : Convert.ChangeType(lProperty.Value, lType, CultureInfo.InvariantCulture);
                m_Properties[(string)lProperty.Attribute("Key")] = lValue;
            }
            Changed();
        }

        protected virtual void Changed()
        {
        }
    }

    public abstract class GanttItem : BaseItemTextProperties
    {
        internal Gantt m_Gantt;
        private string m_Text = "";
        private DateTime m_StartDate = DateTime.Today;
        private DateTime m_EndDate = DateTime.Today.AddDays(1);
        private bool m_Visible = true;
        private int m_ImageIndex = -1;
        private BarFormatStyle m_FormatStyle = new BarFormatStyle();

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; Changed(); }
        }

        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; Changed(); }
        }

        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; Changed(); }
        }

        /// <summary>
        /// A hidden item has no row in its chart.
        /// </summary>
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; Changed(); }
        }

        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set { m_ImageIndex = value; Changed(); }
        }

        public BarFormatStyle FormatStyle
        {
            get { return m_FormatStyle; }
            set { m_FormatStyle = value ?? new BarFormatStyle(); Changed(); }
        }

        public GroupItem ParentItem { get; internal set; }

        public abstract GanttItemType ItemType { get; }

        /// <summary>
        /// The item that stands for this one in the chart's rows: the item itself.
        /// </summary>
        public GanttItem DeepItem
        {
            get { return this; }
        }

        /// <summary>
        /// The bar's rectangle in chart coordinates, set each time the chart lays out its rows.
        /// </summary>
        public Rectangle Bounds { get; internal set; }

        protected override void Changed()
        {
            if (m_Gantt != null)
                m_Gantt.OnDataChanged();
        }
    }

    public class TaskItem : GanttItem
    {
        public enum TaskPriorities { VeryLow, Low, BelowNormal, Normal, AboveNormal, High, VeryHigh }
        public enum TaskStates { Active, Suspended, Completed, Waiting, AboutFinish, Assigned, Approved, Canceled, Deferred, Done }
        public enum TaskTypes { Normal, Milestone, Critical, Summary }
        public enum DurationTypes { WorkingHours }

        private double m_PercentDone;
        private TaskTypes m_TaskType;
        private readonly TaskRelationCollection m_Dependencies = new TaskRelationCollection();
        private readonly List<ResourceRelation> m_Resources = new List<ResourceRelation>();

        public TaskItem()
        {
            Priority = TaskPriorities.Normal;
        }

        /// <summary>
        /// The done part as a fraction, 0 to 1.
        /// </summary>
        public double PercentDone
        {
            get { return m_PercentDone; }
            set { m_PercentDone = value; Changed(); }
        }

        public TaskPriorities Priority { get; set; }
        public TaskStates Status { get; set; }
        public DateRules StartDateRule { get; set; }
        public DateRules EndDateRule { get; set; }
        public string CalendarKey { get; set; }

        public TaskTypes TaskType
        {
            get { return m_TaskType; }
            set { m_TaskType = value; Changed(); }
        }

        public override GanttItemType ItemType
        {
            get { return m_TaskType == TaskTypes.Milestone ? GanttItemType.Milestone : GanttItemType.Task; }
        }

        /// <summary>
        /// The relations that lead into this task.
        /// </summary>
        public TaskRelationCollection Dependencies
        {
            get { return m_Dependencies; }
        }

        public Calendar Calendar
        {
            get { return m_Gantt == null ? null : m_Gantt.FindCalendar(CalendarKey); }
        }

        public List<ResourceRelation> Resources
        {
            get { return m_Resources; }
        }

        public void AddResource(ResourceItem AResource, double AUnit)
        {
            m_Resources.Add(new ResourceRelation(AResource, AUnit));
            Changed();
        }

        public void RemoveResource(ResourceItem AResource, bool ARefresh)
        {
            m_Resources.RemoveAll(r => r.Resource == AResource);
            if (ARefresh)
                Changed();
        }
    }

    public class GroupItem : GanttItem
    {
        private readonly List<GanttItem> m_ChildItems = new List<GanttItem>();
        private bool m_IsExpanded = true;

        public ReadOnlyCollection<GanttItem> ChildItems
        {
            get { return m_ChildItems.AsReadOnly(); }
        }

        public int ChildCount
        {
            get { return m_ChildItems.Count; }
        }

        public bool IsExpanded
        {
            get { return m_IsExpanded; }
        }

        public override GanttItemType ItemType
        {
            get { return GanttItemType.Group; }
        }

        /// <summary>
        /// Moves the item under this group, out of any group it was in.
        /// </summary>
        public void AddChild(GanttItem AItem)
        {
            if (AItem.ParentItem != null)
                AItem.ParentItem.RemoveChild(AItem);
            AItem.ParentItem = this;
            m_ChildItems.Add(AItem);
            Changed();
        }

        internal void RemoveChild(GanttItem AItem)
        {
            m_ChildItems.Remove(AItem);
            AItem.ParentItem = null;
        }

        public void Collapse()
        {
            m_IsExpanded = false;
            Changed();
        }

        public void Expand()
        {
            m_IsExpanded = true;
            Changed();
        }
    }

    public class ResourceItem : GroupItem
    {
        private readonly List<SkillItem> m_Skills = new List<SkillItem>();

        public string Role { get; set; }
        public ResourceTypes ResourceType { get; set; }
        public double CostPerHour { get; set; }
        public string CalendarKey { get; set; }

        public override GanttItemType ItemType
        {
            get { return GanttItemType.ResourceItem; }
        }

        public Calendar Calendar
        {
            get { return m_Gantt == null ? null : m_Gantt.FindCalendar(CalendarKey); }
        }

        public List<SkillItem> Skills
        {
            get { return m_Skills; }
        }

        /// <summary>
        /// The chart's tasks that carry this resource, in the chart's task order.
        /// </summary>
        public TaskItem[] AssignedTasks
        {
            get
            {
                if (m_Gantt == null)
                    return new TaskItem[0];
                return m_Gantt.Tasks.Where(t => t.Resources.Any(r => r.Resource == this)).ToArray();
            }
        }
    }

    public class SkillItem
    {
        public SkillItem(string AText)
        {
            Text = AText;
        }

        public string Text { get; set; }
        public string Description { get; set; }
        public double Productivity { get; set; }
    }

    /// <summary>
    /// A resource's share in a task: hours, or money, that the resource gives it.
    /// </summary>
    public class ResourceRelation
    {
        public ResourceRelation(ResourceItem AResource, double AUnit)
        {
            Resource = AResource;
            Unit = AUnit;
        }

        public ResourceItem Resource { get; private set; }
        public double Unit { get; set; }
    }

    /// <summary>
    /// A link from Task to the task whose Dependencies hold it.
    /// </summary>
    public class TaskRelation
    {
        public TaskRelation(TaskItem ATask)
        {
            Task = ATask;
        }

        public TaskItem Task { get; private set; }
        public TaskRelationTypes TaskRelationType { get; set; }
        public TaskRelationModes TaskRelationMode { get; set; }
        public bool IsCriticalPath { get; set; }
    }

    public class TaskRelationCollection : Collection<TaskRelation>
    {
        public bool ContainsTask(TaskItem ATask)
        {
            return FindTask(ATask) != null;
        }

        public TaskRelation FindTask(TaskItem ATask)
        {
            return this.FirstOrDefault(r => r.Task == ATask);
        }

        public void RemoveTask(TaskItem ATask)
        {
            for (int i = Count - 1; i >= 0; i--)
                if (this[i].Task == ATask)
                    RemoveAt(i);
        }
    }

    /// <summary>
    /// A chart's list of tasks, groups or resources. Removing an item takes it out of its group.
    /// </summary>
    public class GanttItemCollection<T> : Collection<T> where T : GanttItem
    {
        private readonly Gantt m_Gantt;

        internal GanttItemCollection(Gantt AGantt)
        {
            m_Gantt = AGantt;
        }

        public void Sort(IComparer<T> AComparer)
        {
            ((List<T>)Items).Sort(AComparer);
            m_Gantt.OnDataChanged();
        }

        protected override void InsertItem(int AIndex, T AItem)
        {
            base.InsertItem(AIndex, AItem);
            AItem.m_Gantt = m_Gantt;
            m_Gantt.OnDataChanged();
        }

        protected override void RemoveItem(int AIndex)
        {
            T lItem = this[AIndex];
            base.RemoveItem(AIndex);
            if (lItem.ParentItem != null)
                lItem.ParentItem.RemoveChild(lItem);
            GroupItem lGroup = lItem as GroupItem;
            if (lGroup != null)
                foreach (GanttItem lChild in lGroup.ChildItems)
                    lGroup.RemoveChild(lChild);
            m_Gantt.OnItemRemoved(lItem);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }
}
