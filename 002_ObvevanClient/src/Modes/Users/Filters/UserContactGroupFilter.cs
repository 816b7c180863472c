using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Filters
{
    /// <summary>
    /// Lists the contacts of one contact group, or with no group those in none; assigning moves a
    /// contact into the group.
    /// </summary>
    internal sealed class UserContactGroupFilter : UserFilter
    {
        private readonly IContactGroup contactGroup;

        public UserContactGroupFilter(IContactGroup contactGroup)
        {
            this.contactGroup = contactGroup;
        }

        /// <summary>
        /// Null for the entry of the contacts in no group.
        /// </summary>
        public IContactGroup UserContactGroup
        {
            get { return contactGroup; }
        }

        /// <summary>
        /// One per group, so each group keeps its own settings.
        /// </summary>
        public override string Id
        {
            get { return contactGroup == null ? base.Id : base.Id + contactGroup.Id; }
        }

        public override string GetImageUrl()
        {
            return "Groups_128x128_Closed";
        }

        public override string GetTitle()
        {
            return contactGroup == null ? "FILTER_NO_CONTACT_GROUP".Localize() : contactGroup.Title;
        }

        public override string GetToolTip()
        {
            return contactGroup == null ? "FILTER_NO_CONTACT_GROUP_DESCRIPTION".Localize() : contactGroup.Title;
        }

        protected override bool Matches(IContact contact)
        {
            return contact.ContactGroup == contactGroup;
        }

        public override void Assign(IItemBase item)
        {
            var contact = item as IContact;
            if (contact != null)
            {
                contact.ContactGroup = contactGroup;
            }
        }
    }
}
