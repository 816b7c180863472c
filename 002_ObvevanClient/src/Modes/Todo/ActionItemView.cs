using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// An entry of the action list: an action or an action template, collapsed to its header or
    /// expanded with its details. An entry made without an item shows nothing until it gets one.
    /// </summary>
    internal class ActionItemView : ExpandableItem
    {
        private readonly IEnumerable<IContact> users;

        /// <param name="users">The contacts an action can be delegated to.</param>
        internal ActionItemView(ClientCommunicator communicator, IItemBase item, IEnumerable<IContact> users)
            : base(communicator, item)
        {
            this.users = users;
        }

        public override ExpandableItemView CreateHeaderCloseControl()
        {
            if (Item is IAction)
            {
                return new ActionItemHeaderCloseControl();
            }

            return Item is IActionTemplate || Item is ITag ? new ActionTemplateHeaderCloseControl() : null;
        }

        public override ExpandableItemView CreateHeaderOpenControl()
        {
            if (Item is IAction)
            {
                return new ActionItemHeaderOpenControl();
            }

            return Item is IActionTemplate || Item is ITag ? new ActionTemplateHeaderOpenControl() : null;
        }

        /// <summary>
        /// Made only on expanding, after the constructor has run, so the users are known.
        /// </summary>
        public override ExpandableItemView CreateDetailControl()
        {
            if (Item is IAction)
            {
                return new ActionItemDetailControl(Communicator, Tags, users);
            }

            if (Item is IActionTemplate)
            {
                return new ActionTemplateDetailControl { Tags = Tags, Projects = Communicator.TorlaLin.GetProjects() };
            }

            return null;
        }
    }
}
