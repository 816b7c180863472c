using System;
using System.Collections.Generic;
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
        /// The actions this template still has to create by the given day.
        /// </summary>
        public IEnumerable<IItemBase> CreateActions(DateTime today, IEnumerable<IItemBase> items)
        {
            return new List<IItemBase>();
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
