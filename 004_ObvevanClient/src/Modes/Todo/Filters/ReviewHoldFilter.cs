using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions put on hold; assigning puts an action on hold.
    /// </summary>
    internal sealed class ReviewHoldFilter : StateFilter
    {
        public ReviewHoldFilter()
            : base(ActionStateType.Hold)
        {
        }

        public override string GetImageUrl()
        {
            return "/Resources/Filter.Hold.png";
        }

        public override string GetTitle()
        {
            return "FILTER_HOLD".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_HOLD_DESCRIPTION".Localize();
        }
    }
}
