/*
 * Declares the action contract: a state, a priority and a done flag, scheduling by date, start
 * time and duration, a project and a template link, attached references and the contact it waits
 * for. Read-only members such as DueDays, HasDueDate and LastModification are derived by the
 * implementer.
 */
using System;

namespace Obvevan.Addins.Sdk
{
    public interface IAction : ITaggedItem
    {
        ActionStateType State { get; set; }
        bool Done { get; set; }
        bool IsDeleted { get; set; }
        Guid? Id { get; set; }
        string Title { get; set; }
        string Notes { get; set; }
        DateTime? ScheduledFor { get; set; }
        TimeSpan? StartTime { get; set; }
        int? Duration { get; set; }
        IObservableList<IReference> References { get; }
        DateTime CreatedOn { get; set; }
        ActionPriorityType Priority { get; set; }
        bool DoToday { get; set; }
        bool IsMarkedAsDoToday { get; }
        bool HasDueDate { get; }
        IProject Project { get; set; }
        IActionTemplate Template { get; set; }
        int TemplateCreationId { get; set; }
        int DueDays { get; }
        void ForceState(ActionStateType state);
        int CustomSortId { get; set; }
        DateTime DoneAt { get; }
        bool DoTodayWasSet { get; set; }
        DateTime LastModification { get; }
        IContact WaitingFor { get; set; }
    }
}
