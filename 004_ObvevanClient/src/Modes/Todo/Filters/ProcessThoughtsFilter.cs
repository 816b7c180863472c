using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the collected thoughts, actions not yet sorted into any list; assigning sends an action back there.
    /// </summary>
    internal sealed class ProcessThoughtsFilter : StateFilter
    {
        public ProcessThoughtsFilter()
            : base(ActionStateType.Inbox)
        {
        }

        public override string GetImageUrl()
        {
            return "/Resources/Filter.ProcessThoughts.png";
        }

        public override string GetTitle()
        {
            return "FILTER_PROCESS_THOUGHTS".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_PROCESS_THOUGHTS_DESCRIPTION".Localize();
        }
    }
}
