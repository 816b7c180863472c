/*
 * Describes an action template in two parts. The first is what each created action gets: title,
 * tags, notes, state, priority, project, and the do-today and do-asap flags. The second is the
 * period settings: type and number, creation point and type, periods created in advance, and start
 * and end dates. All members are plain get/set properties with no validation and no defaults
 * beyond the type defaults, and lists are stored by reference.
 */
using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;

namespace Obvevan.Core.Synchronizer
{
    public class ActionTemplate
    {
        /// <summary>
        /// Id is nullable, so a template can exist before a Guid is assigned.
        /// </summary>
        Guid? id;
        public Guid? Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        string title;
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        /// <summary>
        /// List of tags to use when creating the action
        /// </summary>
        List<string> tags;
        public List<string> Tags
        {
            get { return this.tags; }
            set { this.tags = value; }
        }

        bool doToday;
        public bool DoToday
        {
            get { return this.doToday; }
            set { this.doToday = value; }
        }

        /// <summary>
        /// CreateAsDoAsap and DoToday are independent flags, and nothing here prevents both from
        /// being true.
        /// </summary>
        bool createAsDoAsap;
        public bool CreateAsDoAsap
        {
            get { return this.createAsDoAsap; }
            set { this.createAsDoAsap = value; }
        }        

        string notes;
        public string Notes
        {
            get { return this.notes; }
            set { this.notes = value; }
        }

        ActionStateType state;
        public ActionStateType State
        {
            get { return this.state; }
            set { this.state = value; }
        }
      
        ActionPriorityType priority;
        public ActionPriorityType Priority
        {
            get { return this.priority; }
            set { this.priority = value; }
        }

        /// <summary>
        /// Accepts any int, including zero or negative values. The class itself does not interpret
        /// it.
        /// </summary>
        int createPeriodsInAdvance;
        public int CreatePeriodsInAdvance
        {
            get { return this.createPeriodsInAdvance; }
            set { this.createPeriodsInAdvance = value; }
        }

        /// <summary>
        /// EndDate is nullable and HasEndDate is stored separately. A template can therefore carry
        /// an EndDate while HasEndDate is false, or the reverse.
        /// </summary>
        DateTime? endDate;
        public DateTime? EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; }
        }

        bool hasEndDate;
        public bool HasEndDate
        {
            get { return this.hasEndDate; }
            set { this.hasEndDate = value; }
        }

        int period;
        /// <summary>
        /// The number behind the period type
        /// </summary>
        public int Period
        {
            get { return this.period; }
            set { this.period = value; }
        }

        Guid? project;
        public Guid? Project
        {
            get { return this.project; }
            set { this.project = value; }
        }

        int periodCreationPoint;
        public int PeriodCreationPoint
        {
            get { return this.periodCreationPoint; }
            set { this.periodCreationPoint = value; }
        }

        TemplatePeriodCreationType periodCreationType;
        public TemplatePeriodCreationType PeriodCreationType
        {
            get { return this.periodCreationType; }
            set { this.periodCreationType = value; }
        }

        TemplatePeriodType periodType;
        public TemplatePeriodType PeriodType
        {
            get { return this.periodType; }
            set { this.periodType = value; }
        }

        /// <summary>
        /// StartDate is non-nullable, so an unset template reports DateTime.MinValue rather than
        /// null, unlike EndDate.
        /// </summary>
        DateTime startDate;
        public DateTime StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; }
        }

        TemplateType templateType;
        public TemplateType TemplateType
        {
            get { return this.templateType; }
            set { this.templateType = value; }
        }
    }       
}
