/*
 * Builds the users mode filter tree. It has a fixed address category with four filters, and a
 * contact-group category that holds one filter for no group plus one filter per contact group the
 * communicator reports. BuildFilterList creates both roots, then RebuildDynamicViewFilters fills
 * the group category. OnCommunicatorChanging and OnCommunicatorChanged move the user and
 * contact-group event handlers from the old communicator to the new one. User events only refresh
 * the counts, while group events rebuild the group category first. Picking a filter stores it on
 * the communicator as SelectedUserFilter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Users.Filters;
using Obvevan.Client.Properties;
using Obvevan.Core;
using Obvevan.Core.Handlers;

namespace Obvevan.Client.Modes.Users
{
    internal sealed class UserViewFilterList : ViewFilterList
    {
        /// <summary>
        /// Root of the contact-group category. It stays null until BuildFilterList has run, so
        /// RebuildDynamicViewFilters does nothing before then. Its first child is the filter with a
        /// null group, followed by one child per group.
        /// </summary>
        private TreeViewItem userContactGroupRoot;

        public UserViewFilterList()
        {
        }

        protected override void BuildFilterList()
        {
            base.BuildFilterList();

            // The filters are listed only while unlocked: selecting one hands it to the
            // communicator.
            if (Communicator == null || Communicator.IsLocked)
                return;

            //UserAddressFilters
            var userAddressRoot = new TreeViewItem { Header = new ViewCategoryTreeViewItem(WindowTitles.Filter_Cat_Address), IsExpanded = true };
            userAddressRoot.Items.Add(new ViewTreeViewItem(new AllFilter()));
            // Private is the filter marked selected when the tree is built.
            userAddressRoot.Items.Add(new ViewTreeViewItem(new PrivateFilter()) {IsSelected = true});
            userAddressRoot.Items.Add(new ViewTreeViewItem(new BusinessFilter()));
            userAddressRoot.Items.Add(new ViewTreeViewItem(new OtherFilter()));       
            treeView1.Items.Add(userAddressRoot);

            //ContactGroups
            userContactGroupRoot = new TreeViewItem { Header = new ViewCategoryTreeViewItem(WindowTitles.Filter_Cat_ContactGroup) };
            treeView1.Items.Add(userContactGroupRoot);

            RebuildDynamicViewFilters();
            // Counts are updated after the groups are in the tree, so the new group items are
            // included.
            UpdateCounts();
        }

        protected override Type GetDropType()
        {
            return typeof(UserItemControl);
        }

        protected override void SelectedFilterChanged(ViewFilter filter)
        {
            // The chosen filter is kept on the communicator rather than in this list.
            Communicator.SelectedUserFilter = filter;
        }

         protected internal override void OnCommunicatorChanging()
         {
             base.OnCommunicatorChanging();

             if (Communicator == null)
                 return;

             // Runs before Communicator is replaced, so the handlers come off the outgoing
             // instance; without this the old communicator would keep calling into this list. Each
             // removal here must match a subscription in OnCommunicatorChanged.
             Communicator.UserAdded -= Communicator_ItemAdded;
             Communicator.UserChanged -= Communicator_ItemChanged;
             Communicator.UserDeleted -= Communicator_ItemRemoved;

             Communicator.UserContactGroupAdded -= Communicator_ContactGroupAdded;
             Communicator.UserContactGroupChanged -= Communicator_ContactGroupChanged;
             Communicator.UserContactGroupDeleted -= Communicator_ContactGroupRemoved;
         }

         protected internal override void OnCommunicatorChanged()
         {
             base.OnCommunicatorChanged();

             if (Communicator == null)
                 return;

             // Subscribes to the new communicator; a null communicator leaves the list with no
             // handlers.
             Communicator.UserAdded += Communicator_ItemAdded;
             Communicator.UserChanged += Communicator_ItemChanged;
             Communicator.UserDeleted += Communicator_ItemRemoved;

             Communicator.UserContactGroupAdded += Communicator_ContactGroupAdded;
             Communicator.UserContactGroupChanged += Communicator_ContactGroupChanged;
             Communicator.UserContactGroupDeleted += Communicator_ContactGroupRemoved;
         }

        /// <summary>
        /// Adding, changing or deleting a user changes no filter, only the numbers shown, so these
        /// three handlers just recount; the changed field name is ignored.
        /// </summary>
        private void Communicator_ItemRemoved(IContact contactRemoved)
        {
            UpdateCounts();
        }

         private void Communicator_ItemChanged(IContact contact, string fieldname)
         {
             UpdateCounts();
         }

         private void Communicator_ItemAdded(IContact item)
         {
             UpdateCounts();
         }

        /// <summary>
        /// Group events can add, rename or remove a filter, so the group category is rebuilt before
        /// counting.
        /// </summary>
        private void Communicator_ContactGroupRemoved(IContactGroup contactGroup)
        {
            RebuildDynamicViewFilters();
            UpdateCounts();
        }

         private void Communicator_ContactGroupChanged(IContactGroup contactGroup, string fieldname)
         {
             RebuildDynamicViewFilters();
             UpdateCounts();
         }

         private void Communicator_ContactGroupAdded(IContactGroup contactGroup)
         {
             RebuildDynamicViewFilters();
             UpdateCounts();
         }

        private bool AreViewFiltersMissing()
        {
            var userContactGroups = new List<IContactGroup>(Communicator.TorlaLin.GetUserContactGroups());

            if (userContactGroups.Count != userContactGroupRoot.Items.Count - 1)
                return true;

            foreach (ViewTreeViewItem item in userContactGroupRoot.Items)
            {
                var contactGroupFilter = item.Filter as UserContactGroupFilter;
                if (contactGroupFilter != null)
                    if (contactGroupFilter.UserContactGroup != null && !userContactGroups.Contains(contactGroupFilter.UserContactGroup))
                        return true;
            }
            return false;
        }

        private void RebuildDynamicViewFilters()
        {
            // Skipped until BuildFilterList has created the root.
            if (userContactGroupRoot != null)
            {
                // Rebuilt from scratch rather than patched, so an edited or deleted group never
                // leaves a stale item behind.
                userContactGroupRoot.Items.Clear();

                if (Communicator != null)
                {
                    var userContactGroups = Communicator.TorlaLin.GetUserContactGroups();

                    // While a communicator is set, the null-group filter always comes first, even
                    // when GetUserContactGroups returns null or no groups. Example: three groups
                    // give four children.
                    userContactGroupRoot.Items.Add(new ViewTreeViewItem(new UserContactGroupFilter(null)));

                    if (userContactGroups != null)
                        foreach (var userContactGroup in userContactGroups)
                            userContactGroupRoot.Items.Add(new ViewTreeViewItem(new UserContactGroupFilter(userContactGroup)));
                }
            }
        }

        /// <summary>
        /// Opens a menu only for items that hold a real contact group; address filters and the
        /// null-group item get none.
        /// </summary>
        protected override void ShowContextMenu(TreeViewItem item)
        {
            var treeViewItem = item as ViewTreeViewItem;

            if (treeViewItem == null)
                return;

            var viewFilter = treeViewItem.Filter as UserContactGroupFilter;

            if (viewFilter == null || viewFilter.UserContactGroup == null)
                return;

            var contextMenu = new ContextMenu();


            contextMenu.PlacementTarget = this;


            contextMenu.Items.Add(new IconMenuItem(WindowTitles.Default_Delete, ImageProvider.Default_Icon_Delete16,
                                           Icons.Delete));

            // Setting IsOpen shows the menu at once; it is not attached to the item as its
            // ContextMenu.
            contextMenu.IsOpen = true;
        }
    }
}
