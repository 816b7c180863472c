using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A template from which (recurring) actions are created.
    /// </summary>
    [Serializable]
    public class ActionTemplate : TaggedItem, IActionTemplate
    {
        private Guid? id;
        private string title;
        private string notes;
        private bool doToday;
        private bool createAsDoAsap;
        private ActionPriorityType priority;
        private int createPeriodsInAdvance;
        private DateTime startDate;
        private DateTime? endDate;
        private bool hasEndDate;
        private int period;
        private IProject project;
        private TemplateType templateType;
        private int periodCreationPoint;
        private TemplatePeriodCreationType periodCreationType;
        private TemplatePeriodType periodType;

        /// <summary>
        /// A new template starts today.
        /// </summary>
        public ActionTemplate()
        {
            startDate = DateTime.Today;
        }

        [Synchronize(SynchronizeAttributeType.Key), NotifyPropertyChanged]
        public Guid? Id { get { return id; } set { SetProperty(ref id, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Title { get { return title; } set { SetProperty(ref title, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Notes { get { return notes; } set { SetProperty(ref notes, value); } }

        [Synchronize, NotifyPropertyChanged]
        public bool DoToday { get { return doToday; } set { SetProperty(ref doToday, value); } }

        [Synchronize, NotifyPropertyChanged]
        public bool CreateAsDoAsap { get { return createAsDoAsap; } set { SetProperty(ref createAsDoAsap, value); } }

        [Synchronize, NotifyPropertyChanged]
        public ActionPriorityType Priority { get { return priority; } set { SetProperty(ref priority, value); } }

        [Synchronize, NotifyPropertyChanged]
        public int CreatePeriodsInAdvance { get { return createPeriodsInAdvance; } set { SetProperty(ref createPeriodsInAdvance, value); } }

        [Synchronize, NotifyPropertyChanged]
        public DateTime StartDate { get { return startDate; } set { SetProperty(ref startDate, value); } }

        [Synchronize, NotifyPropertyChanged]
        public DateTime? EndDate { get { return endDate; } set { SetProperty(ref endDate, value); } }

        [Synchronize, NotifyPropertyChanged]
        public bool HasEndDate { get { return hasEndDate; } set { SetProperty(ref hasEndDate, value); } }

        [Synchronize, NotifyPropertyChanged]
        public int Period { get { return period; } set { SetProperty(ref period, value); } }

        [Synchronize, NotifyPropertyChanged]
        public IProject Project { get { return project; } set { SetProperty(ref project, value); } }

        [Synchronize, NotifyPropertyChanged]
        public TemplateType TemplateType { get { return templateType; } set { SetProperty(ref templateType, value); } }

        [Synchronize, NotifyPropertyChanged]
        public int PeriodCreationPoint { get { return periodCreationPoint; } set { SetProperty(ref periodCreationPoint, value); } }

        [Synchronize, NotifyPropertyChanged]
        public TemplatePeriodCreationType PeriodCreationType { get { return periodCreationType; } set { SetProperty(ref periodCreationType, value); } }

        [Synchronize, NotifyPropertyChanged]
        public TemplatePeriodType PeriodType { get { return periodType; } set { SetProperty(ref periodType, value); } }

        [XmlIgnore]
        public override Guid Guid
        {
            get { return Id ?? Guid.Empty; }
        }

        /// <summary>
        /// The actions this template still has to create by the given day. A plain template
        /// creates none. A regular recurrence creates the action of each occurrence from today
        /// until CreatePeriodsInAdvance periods ahead (with none in advance, only today's). A
        /// subsequent recurrence creates its next action only once the previous one is done or
        /// deleted, at its first occurrence after that day and after the previous action's day.
        /// Nothing is created after the end date. TemplateCreationId holds the day number of the
        /// occurrence, so no day is created twice and none before the last one created.
        /// </summary>
        public IEnumerable<IItemBase> CreateActions(DateTime today, IEnumerable<IItemBase> items)
        {
            List<IItemBase> result = new List<IItemBase>();
            if (TemplateType == TemplateType.Template)
                return result;

            Action last = items.OfType<Action>().Where(action => action.Template != null && SameId(action.Template))
                .OrderBy(action => action.TemplateCreationId).LastOrDefault();
            int lastDay = last == null ? 0 : last.TemplateCreationId;
            if (TemplateType == TemplateType.RecuringSubsequent)
            {
                if (last != null && !last.Done && !last.IsDeleted)
                    return result;
                // The series starts again on the day the previous action was closed.
                DateTime closed = last == null ? StartDate.Date : last.Done ? last.DoneAt.Date : today;
                DateTime from = last == null ? today : DateTime.MinValue.AddDays(lastDay);
                if (closed > from)
                    from = closed;
                DateTime next = GetOccurrences(closed).First(date => last == null ? date >= from : date > from);
                if (!IsAfterEnd(next))
                    result.Add(CreateAction(next));
                return result;
            }

            DateTime until = AddPeriods(today, CreatePeriodsInAdvance);
            foreach (DateTime date in GetOccurrences(StartDate.Date))
            {
                if ((date > today && date >= until) || IsAfterEnd(date))
                    break;
                if (date >= today && GetDayNumber(date) > lastDay)
                    result.Add(CreateAction(date));
            }
            return result;
        }

        private static int GetDayNumber(DateTime date)
        {
            return (int)(date.Ticks / TimeSpan.TicksPerDay);
        }

        private bool IsAfterEnd(DateTime date)
        {
            return HasEndDate && EndDate != null && date > EndDate.Value.Date;
        }

        /// <summary>
        /// A scheduled action (or a do-ASAP one with CreateAsDoAsap) for the given day. With
        /// DoToday the date is a due date, so the action is marked do-today when it comes.
        /// </summary>
        private Action CreateAction(DateTime date)
        {
            Action action = new Action
            {
                Title = Title,
                Notes = Notes,
                Priority = Priority,
                Project = Project,
                State = CreateAsDoAsap ? ActionStateType.DoAsap : ActionStateType.Scheduled,
                ScheduledFor = date,
                HasDueDate = DoToday,
                CreatedOn = DateTime.Now,
                Template = this,
                TemplateCreationId = GetDayNumber(date)
            };
            action.Tags.AddRange(Tags);
            return action;
        }

        /// <summary>
        /// The days of the series that starts on the given day, in order, without end. Each
        /// period gives at least one day: a weekly one the days of PeriodCreationType's weekday
        /// flags, a monthly one the weekdays of its week flags (First to Fourth, Last) or, with
        /// UseCreationPoint, the day PeriodCreationPoint; the start's own day where none is set.
        /// </summary>
        private IEnumerable<DateTime> GetOccurrences(DateTime start)
        {
            DateTime periodStart = start;
            if (PeriodType == TemplatePeriodType.Weekday && DayOfWeekIndex(start) > 4)
                periodStart = AddWorkingDays(start, 1);
            else if (PeriodType == TemplatePeriodType.Week)
                periodStart = start.AddDays(-DayOfWeekIndex(start));
            else if (PeriodType == TemplatePeriodType.Month)
                periodStart = new DateTime(start.Year, start.Month, 1);

            for (; ; periodStart = AddPeriods(periodStart, 1))
            {
                foreach (DateTime date in GetDaysOfPeriod(periodStart, start).OrderBy(date => date))
                {
                    if (date >= start)
                        yield return date;
                }
            }
        }

        private IEnumerable<DateTime> GetDaysOfPeriod(DateTime periodStart, DateTime start)
        {
            List<int> weekdays = new List<int>();
            for (int day = 0; day < 7; day++)
            {
                if (((int)PeriodCreationType & (1 << day)) != 0)
                    weekdays.Add(day);
            }

            if (PeriodType == TemplatePeriodType.Week)
            {
                if (weekdays.Count == 0)
                    weekdays.Add(PeriodCreationPoint > 0 ? Math.Min(PeriodCreationPoint, 7) - 1 : DayOfWeekIndex(start));
                return weekdays.Select(day => periodStart.AddDays(day));
            }

            if (PeriodType == TemplatePeriodType.Month)
            {
                int daysInMonth = DateTime.DaysInMonth(periodStart.Year, periodStart.Month);
                if ((PeriodCreationType & TemplatePeriodCreationType.WeekMask) == TemplatePeriodCreationType.UseCreationPoint)
                    return new[] { periodStart.AddDays(Math.Min(PeriodCreationPoint > 0 ? PeriodCreationPoint : start.Day, daysInMonth) - 1) };

                if (weekdays.Count == 0)
                    weekdays.Add(DayOfWeekIndex(start));
                List<DateTime> days = new List<DateTime>();
                DateTime lastDay = periodStart.AddDays(daysInMonth - 1);
                foreach (int day in weekdays)
                {
                    DateTime first = periodStart.AddDays((day - DayOfWeekIndex(periodStart) + 7) % 7);
                    for (int week = 0; week < 4; week++)
                    {
                        if (((int)PeriodCreationType & ((int)TemplatePeriodCreationType.First << week)) != 0)
                            days.Add(first.AddDays(7 * week));
                    }
                    if ((PeriodCreationType & TemplatePeriodCreationType.Last) != 0)
                        days.Add(lastDay.AddDays(-((DayOfWeekIndex(lastDay) - day + 7) % 7)));
                }
                return days;
            }

            return new[] { periodStart };
        }

        private DateTime AddPeriods(DateTime date, int count)
        {
            int periods = Math.Max(Period, 1) * count;
            switch (PeriodType)
            {
                case TemplatePeriodType.Weekday:
                    return AddWorkingDays(date, periods);
                case TemplatePeriodType.Week:
                    return date.AddDays(7 * periods);
                case TemplatePeriodType.Month:
                    return date.AddMonths(periods);
                default:
                    return date.AddDays(periods);
            }
        }

        private static DateTime AddWorkingDays(DateTime date, int count)
        {
            while (count > 0)
            {
                date = date.AddDays(1);
                if (DayOfWeekIndex(date) < 5)
                    count--;
            }
            return date;
        }

        /// <summary>
        /// Monday 0 to Sunday 6, the order of the weekday flags.
        /// </summary>
        private static int DayOfWeekIndex(DateTime date)
        {
            return ((int)date.DayOfWeek + 6) % 7;
        }

        public override IItemBase Clone()
        {
            ActionTemplate result = new ActionTemplate { IsChangeEventsEnabled = false };
            result.CopyPropertiesFrom(this);
            result.IsChangeEventsEnabled = true;
            return result;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            ActionTemplate template = (ActionTemplate)itemBase;
            Id = template.Id;
            Title = template.Title;
            Notes = template.Notes;
            DoToday = template.DoToday;
            CreateAsDoAsap = template.CreateAsDoAsap;
            Priority = template.Priority;
            CreatePeriodsInAdvance = template.CreatePeriodsInAdvance;
            StartDate = template.StartDate;
            EndDate = template.EndDate;
            HasEndDate = template.HasEndDate;
            Period = template.Period;
            Project = template.Project;
            TemplateType = template.TemplateType;
            PeriodCreationPoint = template.PeriodCreationPoint;
            PeriodCreationType = template.PeriodCreationType;
            PeriodType = template.PeriodType;
            Tags.Clear();
            Tags.AddRange(template.Tags);
            SynchronizerIDs.CopyFrom(template.SynchronizerIDs);
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
