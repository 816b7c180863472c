using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users
{
    /// <summary>
    /// A contact in the contact list: its name, priority and type when closed; the editable name and
    /// the details, photo included, when open.
    /// </summary>
    internal sealed class UserItemControl : ExpandableItem
    {
        internal UserItemControl(ClientCommunicator communicator, IItemBase item)
            : base(communicator, item)
        {
        }

        public override ExpandableItemView CreateHeaderCloseControl()
        {
            return new UserItemHeaderCloseControl();
        }

        public override ExpandableItemView CreateHeaderOpenControl()
        {
            return new UserItemHeaderOpenControl();
        }

        /// <summary>
        /// The details read the photo through the communicator and offer the communicator's tags.
        /// </summary>
        public override ExpandableItemView CreateDetailControl()
        {
            return new UserItemDetailControl { Communicator = Communicator, Tags = Tags };
        }
    }
}
