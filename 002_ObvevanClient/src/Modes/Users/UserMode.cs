using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo;
using Obvevan.Client.Modes.Users;

namespace Obvevan.Client
{
    /// <summary>
    /// The contacts mode: the item ribbon, the contact filters in its section and the contacts of the
    /// selected filter as its main content. The ribbon's buttons act on the selected contacts here.
    /// </summary>
    internal sealed class UserMode : ItemBaseWindow
    {
        private readonly ItemRibbon ribbon = new ItemRibbon();
        private readonly UserViewFilterList sectionContent = new UserViewFilterList();
        private readonly UserListView mainContent = new UserListView();

        /// <summary>
        /// The list knows its mode from the start, since it hands its selection to the mode.
        /// </summary>
        internal UserMode()
        {
            mainContent.ModeBase = this;
        }

        internal override RibbonBase GetRibbon()
        {
            return ribbon;
        }

        internal override string GetImageLocation()
        {
            return "InvUsers_128x128";
        }

        internal override string GetTitle()
        {
            return WindowTitles.Filter_Cat_Address;
        }

        internal override ModeControl GetSectionContent()
        {
            return sectionContent;
        }

        internal override ModeControl GetMainContent()
        {
            return mainContent;
        }

        internal override void OnSelectedItemsDelete()
        {
            foreach (IContact contact in GetSelectedContacts())
            {
                Communicator.TorlaLin.RemoveUser(contact);
            }
        }

        /// <summary>
        /// Contacts are not duplicated; the ribbon offers it for actions and templates only.
        /// </summary>
        internal override void OnSelectedItemsDuplicate()
        {
        }

        /// <summary>
        /// Only actions are converted.
        /// </summary>
        internal override void OnSelectedItemsConvert()
        {
        }

        /// <summary>
        /// Only actions are done.
        /// </summary>
        internal override void OnSelectedItemsCheckDone()
        {
        }

        /// <summary>
        /// Only actions are done today.
        /// </summary>
        internal override void OnSelectedItemsDoToday()
        {
        }

        internal override void OnSelectedItemsSetPriority(ActionPriorityType priority)
        {
            foreach (IContact contact in GetSelectedContacts())
            {
                contact.Priority = priority;
            }

            mainContent.RefreshSelectedItems();
        }

        /// <summary>
        /// The ribbon's create button makes a contact here.
        /// </summary>
        internal override bool GetInContactContext()
        {
            return true;
        }

        /// <summary>
        /// A copy, since acting on a contact can change the list's selection.
        /// </summary>
        private List<IContact> GetSelectedContacts()
        {
            return SelectedItems != null ? SelectedItems.OfType<IContact>().ToList() : new List<IContact>();
        }
    }
}
