using System.Collections.Generic;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    /// <summary>
    /// An action in a review list, shown and edited as in the action list.
    /// </summary>
    internal sealed class ThoughtItem : ActionItemView
    {
        internal ThoughtItem(ClientCommunicator communicator, IItemBase item, IEnumerable<IContact> users)
            : base(communicator, item, users)
        {
        }
    }
}
