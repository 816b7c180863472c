using System;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// An action (task).
    /// </summary>
    [Serializable]
    public class Action : TaggedItem, IAction
    {
        private string title;
        private ActionStateType state;
        private bool done;
        private bool isDeleted;
        private string notes;
        private DateTime? scheduledFor;
        private TimeSpan? startTime;
        private int? duration;
        private ActionPriorityType priority;
        private bool doToday;
        private bool doTodayWasSet;
        private bool hasDueDate;
        private IProject project;
        private IActionTemplate template;
        private int templateCreationId;
        private int customSortId;
        private IContact waitingFor;

        public Action()
        {
            // References report their adds, removes and changes as child changes of References.
            References = new ObservableList<IReference>();
            References.ItemAdded += reference => OnChildAdded(nameof(References), reference);
            References.ItemRemoved += reference => OnChildRemoved(nameof(References), reference);
            References.ItemChanging += (reference, args) => OnPropertyChanging(new ItemChangeArgs { Fieldname = args.Fieldname, ChangeEventType = ChangeEventType.ChildChanged, Item = reference });
            References.ItemChanged += (reference, args) => OnPropertyChanged(new ItemChangeArgs { Fieldname = args.Fieldname, ChangeEventType = ChangeEventType.ChildChanged, Item = reference });
            PropertyChanged += (sender, args) => LastModification = DateTime.Now;
        }

        [Synchronize(SynchronizeAttributeType.Key)]
        public Guid? Id { get; set; }

        [Synchronize, NotifyPropertyChanged]
        public string Title { get { return title; } set { SetProperty(ref title, value); } }

        /// <summary>
        /// A scheduled action has a date: becoming scheduled sets HasDueDate.
        /// </summary>
        [Synchronize, NotifyPropertyChanged]
        public ActionStateType State
        {
            get { return state; }
            set
            {
                if (SetProperty(ref state, value) && value == ActionStateType.Scheduled)
                    HasDueDate = true;
            }
        }

        /// <summary>
        /// Setting Done records the time in DoneAt.
        /// </summary>
        [Synchronize, NotifyPropertyChanged]
        public bool Done
        {
            get { return done; }
            set
            {
                if (SetProperty(ref done, value) && value)
                    DoneAt = DateTime.Now;
            }
        }

        [Synchronize]
        public DateTime DoneAt { get; set; }

        [Synchronize, NotifyPropertyChanged]
        public bool IsDeleted { get { return isDeleted; } set { SetProperty(ref isDeleted, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Notes { get { return notes; } set { SetProperty(ref notes, value); } }

        [Synchronize, NotifyPropertyChanged]
        public DateTime? ScheduledFor { get { return scheduledFor; } set { SetProperty(ref scheduledFor, value); } }

        [Synchronize, NotifyPropertyChanged]
        public TimeSpan? StartTime { get { return startTime; } set { SetProperty(ref startTime, value); } }

        [Synchronize, NotifyPropertyChanged]
        public int? Duration { get { return duration; } set { SetProperty(ref duration, value); } }

        [Synchronize]
        public IObservableList<IReference> References { get; private set; }

        [Synchronize]
        public DateTime CreatedOn { get; set; }

        [Synchronize, NotifyPropertyChanged]
        public ActionPriorityType Priority { get { return priority; } set { SetProperty(ref priority, value); } }

        [Synchronize, NotifyPropertyChanged]
        public bool DoToday { get { return doToday; } set { SetProperty(ref doToday, value); } }

        [Synchronize, NotifyPropertyChanged]
        public bool DoTodayWasSet { get { return doTodayWasSet; } set { SetProperty(ref doTodayWasSet, value); } }

        public bool IsMarkedAsDoToday
        {
            get { return DoToday; }
        }

        [Synchronize, NotifyPropertyChanged]
        public bool HasDueDate { get { return hasDueDate; } set { SetProperty(ref hasDueDate, value); } }

        /// <summary>
        /// Days from today to the scheduled date; 0 without one.
        /// </summary>
        public int DueDays
        {
            get { return ScheduledFor == null ? 0 : (ScheduledFor.Value.Date - DateTime.Today).Days; }
        }

        [Synchronize, NotifyPropertyChanged]
        public IProject Project { get { return project; } set { SetProperty(ref project, value); } }

        [Synchronize, NotifyPropertyChanged]
        public IActionTemplate Template { get { return template; } set { SetProperty(ref template, value); } }

        [Synchronize, NotifyPropertyChanged]
        public int TemplateCreationId { get { return templateCreationId; } set { SetProperty(ref templateCreationId, value); } }

        [Synchronize, NotifyPropertyChanged]
        public int CustomSortId { get { return customSortId; } set { SetProperty(ref customSortId, value); } }

        [Synchronize, NotifyPropertyChanged]
        public IContact WaitingFor { get { return waitingFor; } set { SetProperty(ref waitingFor, value); } }

        /// <summary>
        /// The time of the last change that raised change events.
        /// </summary>
        public DateTime LastModification { get; set; }

        public void ForceState(ActionStateType state)
        {
            SetProperty(ref this.state, state, nameof(State));
        }

        [XmlIgnore]
        public override Guid Guid
        {
            get { return Id ?? Guid.Empty; }
        }

        public override IItemBase Clone()
        {
            Action result = new Action { IsChangeEventsEnabled = false };
            result.CopyPropertiesFrom(this);
            result.IsChangeEventsEnabled = true;
            return result;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            Action action = (Action)itemBase;
            Id = action.Id;
            Title = action.Title;
            State = action.State;
            Done = action.Done;
            DoneAt = action.DoneAt;
            IsDeleted = action.IsDeleted;
            Notes = action.Notes;
            ScheduledFor = action.ScheduledFor;
            StartTime = action.StartTime;
            Duration = action.Duration;
            CreatedOn = action.CreatedOn;
            Priority = action.Priority;
            DoToday = action.DoToday;
            DoTodayWasSet = action.DoTodayWasSet;
            HasDueDate = action.HasDueDate;
            Project = action.Project;
            Template = action.Template;
            TemplateCreationId = action.TemplateCreationId;
            CustomSortId = action.CustomSortId;
            WaitingFor = action.WaitingFor;
            LastModification = action.LastModification;
            Tags.Clear();
            Tags.AddRange(action.Tags);
            References.Clear();
            References.AddRange(action.References);
            SynchronizerIDs.CopyFrom(action.SynchronizerIDs);
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
