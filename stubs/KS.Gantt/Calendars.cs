// Replacement for the KS.Gantt chart library (no registry serves it): working calendars with
// working days, working hours per weekday and dated exceptions.
using System;
using System.Collections.ObjectModel;

namespace KS.Gantt.Calendars
{
    public class Calendar
    {
        public Calendar()
        {
            Key = Guid.NewGuid().ToString();
            Text = "";
            WorkingDays = new WorkingDays();
            Exceptions = new CalendarExceptionCollection();
        }

        /// <summary>
        /// Unique per calendar; tasks and resources refer to their calendar by it.
        /// </summary>
        public string Key { get; private set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public WorkingDays WorkingDays { get; set; }
        public CalendarExceptionCollection Exceptions { get; set; }

        public void SetWorkingDay(DayOfWeek ADay, bool AIsWorking)
        {
            WorkingDays.SetWorkingDay(ADay, AIsWorking);
        }

        public void AddWorkingHour(DayOfWeek ADay, WorkingHour AWorkingHour)
        {
            WorkingDays.AddWorkingHour(ADay, AWorkingHour);
        }

        /// <summary>
        /// An exception on the date decides; otherwise the weekday does.
        /// </summary>
        internal bool IsWorkingDate(DateTime ADate)
        {
            if (Exceptions != null)
                foreach (CalendarException lException in Exceptions)
                    if (lException.Date.Date == ADate.Date)
                        return lException.IsWorkingDay;
            return WorkingDays != null && WorkingDays.IsWorkingDay(ADate.DayOfWeek);
        }
    }

    /// <summary>
    /// A working flag and a list of working-hour spans for each weekday. A new instance has no
    /// working day.
    /// </summary>
    public class WorkingDays
    {
        private readonly bool[] m_Working = new bool[7];
        private readonly WorkingHourCollection[] m_Hours = new WorkingHourCollection[7];

        public WorkingDays()
        {
            for (int i = 0; i < 7; i++)
                m_Hours[i] = new WorkingHourCollection();
        }

        public WorkingHourCollection WorkingHours(DayOfWeek ADay)
        {
            return m_Hours[(int)ADay];
        }

        public void AddWorkingHour(DayOfWeek ADay, WorkingHour AWorkingHour)
        {
            m_Hours[(int)ADay].Add(AWorkingHour);
        }

        public void ClearWorkingHours(DayOfWeek ADay)
        {
            m_Hours[(int)ADay].Clear();
        }

        public void SetWorkingDay(DayOfWeek ADay, bool AIsWorking)
        {
            m_Working[(int)ADay] = AIsWorking;
        }

        /// <summary>
        /// A day works only when it is flagged and holds at least one span of hours.
        /// </summary>
        public bool IsWorkingDay(DayOfWeek ADay)
        {
            return m_Working[(int)ADay] && m_Hours[(int)ADay].Count > 0;
        }
    }

    public class WorkingHour
    {
        public WorkingHour(double AStartHour, double AEndHour)
        {
            StartHour = AStartHour;
            EndHour = AEndHour;
        }

        public double StartHour { get; set; }
        public double EndHour { get; set; }
    }

    public class WorkingHourCollection : Collection<WorkingHour>
    {
    }

    public class CalendarException
    {
        public CalendarException()
        {
            WorkingHours = new WorkingHourCollection();
        }

        public DateTime Date { get; set; }
        public bool IsWorkingDay { get; set; }
        public WorkingHourCollection WorkingHours { get; set; }
    }

    public class CalendarExceptionCollection : Collection<CalendarException>
    {
    }
}
