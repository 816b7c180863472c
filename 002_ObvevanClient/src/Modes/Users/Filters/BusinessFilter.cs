using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Filters
{
    /// <summary>
    /// Lists the business contacts, those both private and business too; assigning makes a contact
    /// a business one.
    /// </summary>
    internal sealed class BusinessFilter : UserFilter
    {
        public override string GetImageUrl()
        {
            return "\\users-business16x16.png";
        }

        public override string GetTitle()
        {
            return "FILTER_BUSINESS_CONTACTS".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_BUSINESS_CONTACTS_DESCRIPTION".Localize();
        }

        protected override bool Matches(IContact contact)
        {
            return contact.Type == UserType.Business || contact.Type == UserType.PrivateAndBusiness;
        }

        public override void Assign(IItemBase item)
        {
            var contact = item as IContact;
            if (contact != null)
            {
                contact.Type = UserType.Business;
            }
        }
    }
}
