using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Users.Filters
{
    /// <summary>
    /// Base of the contact filters. A contact is listed when the filter's own rule takes it and the
    /// text filter is found in its name or company. Contacts that need contact come first, then the
    /// most overdue.
    /// </summary>
    internal abstract class UserFilter : ViewFilter
    {
        protected abstract bool Matches(IContact contact);

        public override bool Filter(IItemBase item, string text, IEnumerable<ITag> filterTags)
        {
            var contact = item as IContact;
            return contact != null && Matches(contact) && MatchesText(contact, text);
        }

        /// <summary>
        /// Any contact can be moved; actions, templates and tags cannot.
        /// </summary>
        public override bool AssignmentPossible(IItemBase item)
        {
            return item is IContact;
        }

        public override List<IViewSorter> InitAvailableSorters()
        {
            return new List<IViewSorter> { new ContactViewSorter() };
        }

        protected override IViewSorter GetDefaultCurrentSorter()
        {
            return AvailableSorters[0];
        }

        private static bool MatchesText(IContact contact, string text)
        {
            return string.IsNullOrEmpty(text)
                   || contact.Fullname.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
                   || (contact.Company != null && contact.Company.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }
    }
}
