using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Filters
{
    /// <summary>
    /// Lists the contacts that are neither private nor business; assigning makes a contact one of
    /// them.
    /// </summary>
    internal sealed class OtherFilter : UserFilter
    {
        public override string GetImageUrl()
        {
            return "\\users-friend16x16.png";
        }

        public override string GetTitle()
        {
            return "FILTER_OTHER_CONTACTS".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_OTHER_CONTACTS_DESCRIPTION".Localize();
        }

        protected override bool Matches(IContact contact)
        {
            return contact.Type == UserType.Other;
        }

        public override void Assign(IItemBase item)
        {
            var contact = item as IContact;
            if (contact != null)
            {
                contact.Type = UserType.Other;
            }
        }
    }
}
