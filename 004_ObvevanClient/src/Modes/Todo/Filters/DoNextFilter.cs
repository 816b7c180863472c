using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions to do as soon as possible; assigning makes an action one of them.
    /// </summary>
    internal sealed class DoNextFilter : StateFilter
    {
        public DoNextFilter()
            : base(ActionStateType.DoAsap)
        {
        }

        public override string GetImageUrl()
        {
            return "/Resources/Filter.DoNext.png";
        }

        public override string GetTitle()
        {
            return "FILTER_DO_NEXT".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_DO_NEXT_DESCRIPTION".Localize();
        }
    }
}
