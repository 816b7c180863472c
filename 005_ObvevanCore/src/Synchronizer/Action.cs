/*
 * Carries a flat, mutable record of an action for synchronization: identity, text, tags,
 * references, scheduling, state and the synchronizer IDs it is linked to. Every property is a
 * plain get/set over a field with no validation. Setters store list references as given, so the
 * caller and the object share the same list. Only SynchronizerIDs starts as an empty list; the
 * other lists start as null.
 */
using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;

namespace Obvevan.Core.Synchronizer
{
    public class Action
    {
        /// <summary>
        /// Id is nullable, so an action can exist without a Guid. Project, Template and WaitingFor
        /// use nullable Guid in the same way to allow the absence of a link.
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

        List<string> tags;
        public List<string> Tags
        {
            get { return this.tags; }
            set { this.tags = value; }
        }

        List<Reference> actionReferences;
        public List<Reference> References
        {
            get { return this.actionReferences; }
            set { this.actionReferences = value; }
        }

        /// <summary>
        /// CreatedOn, DoneAt and LastModification are non-nullable and hold DateTime.MinValue until
        /// they are set.
        /// </summary>
        DateTime createdOn;
        public DateTime CreatedOn
        {
            get { return this.createdOn; }
            set { this.createdOn = value; }
        }

        /// <summary>
        /// Done and DoneAt are set independently. Nothing here clears DoneAt or keeps it at its
        /// default when Done is false.
        /// </summary>
        bool done;
        public bool Done
        {
            get { return this.done; }
            set { this.done = value; }
        }

        DateTime doneAt;
        public DateTime DoneAt
        {
            get { return this.doneAt; }
            set { this.doneAt = value; }
        }

        /// <summary>
        /// DoToday and DoTodayWasSet are stored separately, and nothing here ties one to the other.
        /// </summary>
        bool doToday;
        public bool DoToday
        {
            get { return this.doToday; }
            set { this.doToday = value; }
        }

        bool doTodayWasSet;
        public bool DoTodayWasSet
        {
            get { return this.doTodayWasSet; }
            set { this.doTodayWasSet = value; }
        }

        bool isDeleted;
        public bool IsDeleted
        {
            get { return this.isDeleted; }
            set { this.isDeleted = value; }
        }

        string notes;
        public string Notes
        {
            get { return this.notes; }
            set { this.notes = value; }
        }

        Guid? project;
        public Guid? Project
        {
            get { return this.project; }
            set { this.project = value; }
        }

        Guid? template;
        public Guid? Template
        {
            get { return this.template; }
            set { this.template = value; }
        }

        int templateCreationId;
        public int TemplateCreationId
        {
            get { return this.templateCreationId; }
            set { this.templateCreationId = value; }
        }

        /// <summary>
        /// ScheduledFor is nullable, while HasDueDate is a separate flag, and this class does not
        /// keep the two consistent.
        /// </summary>
        DateTime? scheduledFor;
        public DateTime? ScheduledFor
        {
            get { return this.scheduledFor; }
            set { this.scheduledFor = value; }
        }

        /// <summary>
        /// Seconds after midnight; null means no start time.
        /// </summary>
        int? startTime;
        public int? StartTime
        {
            get { return this.startTime; }
            set { this.startTime = value; }
        }

        /// <summary>
        /// Duration is nullable like StartTime, so null can be told apart from zero.
        /// </summary>
        int? duration;
        public int? Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        Guid? waitingFor;
        public Guid? WaitingFor
        {
            get { return this.waitingFor; }
            set { this.waitingFor = value; }
        }

        ActionStateType state;
        public ActionStateType State
        {
            get { return this.state; }
            set { this.state = value; }
        }                       

        DateTime lastModification;
        public DateTime LastModification
        {
            get { return this.lastModification; }
            set { this.lastModification = value; }
        }

        /// <summary>
        /// The list is initialized so callers can add IDs without a null check. Assigning null
        /// through the setter undoes that.
        /// </summary>
        List<string> synchronizerIDs = new List<string>();
        public List<string> SynchronizerIDs
        {
            get { return this.synchronizerIDs; }
            set { this.synchronizerIDs = value; }
        }

        ActionPriorityType priority;
        public ActionPriorityType Priority
        {
            get { return this.priority; }
            set { this.priority = value; }
        }

        int customSortId;
        public int CustomSortId
        {
            get { return this.customSortId; }
            set { this.customSortId = value; }
        }

        bool hasDueDate;
        public bool HasDueDate
        {
            get { return this.hasDueDate; }
            set { this.hasDueDate = value; }
        }
    }
}
