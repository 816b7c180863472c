using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Base of the filters that list the actions of one state: it lists the actions in that state
    /// that are not deleted (done ones only when asked for); assigning puts an action in that state
    /// and takes it out of the deleted ones.
    /// </summary>
    internal abstract class StateFilter : ActionFilter
    {
        private readonly ActionStateType state;

        protected StateFilter(ActionStateType state)
        {
            this.state = state;
        }

        protected override bool MatchesAction(IAction action, bool includeDone)
        {
            return action.State == state && !action.IsDeleted && (includeDone || !action.Done);
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            if (action != null)
            {
                action.State = state;
                action.IsDeleted = false;
            }
        }
    }
}
