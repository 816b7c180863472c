using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Filters
{
    /// <summary>
    /// Lists the private contacts, those both private and business too; assigning makes a contact
    /// private.
    /// </summary>
    internal sealed class PrivateFilter : UserFilter
    {
        public override string GetImageUrl()
        {
            return "\\users-private16x16.png";
        }

        public override string GetTitle()
        {
            return "FILTER_PRIVATE_CONTACTS".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_PRIVATE_CONTACTS_DESCRIPTION".Localize();
        }

        protected override bool Matches(IContact contact)
        {
            return contact.Type == UserType.Private || contact.Type == UserType.PrivateAndBusiness;
        }

        public override void Assign(IItemBase item)
        {
            var contact = item as IContact;
            if (contact != null)
            {
                contact.Type = UserType.Private;
            }
        }
    }
}
