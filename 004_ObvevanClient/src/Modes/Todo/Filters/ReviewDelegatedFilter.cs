using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions handed to someone else; assigning marks an action delegated.
    /// </summary>
    internal sealed class ReviewDelegatedFilter : StateFilter
    {
        public ReviewDelegatedFilter()
            : base(ActionStateType.Delegated)
        {
        }

        public override string GetImageUrl()
        {
            return "/Resources/Filter.Delegated.png";
        }

        public override string GetTitle()
        {
            return "FILTER_DELEGATED".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_DELEGATED_DESCRIPTION".Localize();
        }
    }
}
