/*
 * Builds the filter tree for the user mode: a fixed category with all, private, business and other
 * filters, and a contact-group category with one "no group" entry plus one entry per group. When a
 * filter is selected, it is written to the communicator's SelectedUserFilter. User add, change and
 * delete events only update the counts, and the tree is rebuilt only by BuildFilterList.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Handlers;
using Obvevan.Client.Modes.Users.Filters;

namespace Obvevan.Client.Modes.Users
{
    internal sealed class UserViewFilterList : ViewFilterList
    {
        /// <summary>
        /// Stays null when there is no communicator or it is locked; CreateUserTagTree checks it
        /// before use.
        /// </summary>
        private TreeViewItem userTagTreeViewItem;

        public UserViewFilterList()
        {
        }

        protected override void BuildFilterList()
        {
            base.BuildFilterList();

            // Reset so that a rebuild while locked doesn't keep a tree item from an earlier build.
            userTagTreeViewItem = null;

            // With no communicator, or while it is locked, only the base class's tree is built.
            if (Communicator != null && !Communicator.IsLocked)
            {
                TreeViewItem filters = new TreeViewItem { Header = new ViewCategoryTreeViewItem(Resources2.LocalizedText140()) };
                filters.Items.Add(new ViewTreeViewItem(new AllFilter()));
                filters.Items.Add(new ViewTreeViewItem(
                                      new PrivateFilter()) { IsSelected = true });
                filters.Items.Add(new ViewTreeViewItem(new BusinessFilter()));
                filters.Items.Add(new ViewTreeViewItem(new OtherFilter()));

                treeView1.Items.Add(filters);

                userTagTreeViewItem = new TreeViewItem { Header = new ViewCategoryTreeViewItem(Resources2.LocalizedText139()) };
                treeView1.Items.Add(userTagTreeViewItem);

                CreateUserTagTree();
            }
        }

        protected override System.Type GetDropType()
        {
            return typeof(UserItemControl);
        }


        protected override void SelectedFilterChanged(ViewFilter arg)
        {
            // Assumes a communicator is set whenever a filter can be selected.
            Communicator.SelectedUserFilter = arg;
        }

        protected internal override void OnCommunicatorChanging()
        {
            base.OnCommunicatorChanging();
            if (Communicator == null) return;
            // Mirrors the subscriptions made in OnCommunicatorChanged, so events from the old
            // communicator stop.
            Communicator.UserAdded -= Communicator_UserAdded;
            Communicator.UserChanged -= Communicator_UserChanged;
            Communicator.UserDeleted -= Communicator_UserDeleted;
        }

        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();
            if (Communicator != null)
            {
                Communicator.UserAdded += Communicator_UserAdded;
                Communicator.UserChanged += Communicator_UserChanged;
                Communicator.UserDeleted += Communicator_UserDeleted;
            }
        }

        #region custom events
        private void Communicator_UserDeleted(IUser user)
        {
            // Only the counts change here; new or changed contact groups show up only after
            // BuildFilterList runs again.
            UpdateCounts();
        }

        private void Communicator_UserChanged(IUser user, string fieldname)
        {
            UpdateCounts();
        }

        private void Communicator_UserAdded(IUser user)
        {
            UpdateCounts();
        }


        #endregion
        private void CreateUserTagTree()
        {
            // Does nothing to the tree when the group category was not built, but the counts are
            // still updated at the end.
            if (userTagTreeViewItem != null)
            {
                userTagTreeViewItem.Items.Clear();
                if (Communicator != null)
                {
                    IEnumerable<IUserContactGroup> groups = Communicator.UserManager.GetUserContactGroups();
                    // The UserContactGroupFilter with a null group is always the first entry.
                    userTagTreeViewItem.Items.Add(new ViewTreeViewItem(new UserContactGroupFilter(null)));

                    // A null group list leaves only that first entry.
                    if (groups != null)
                        foreach (IUserContactGroup group in groups)
                        {
                            userTagTreeViewItem.Items.Add(new ViewTreeViewItem(new UserContactGroupFilter(group)));
                        }
                }
            }
            UpdateCounts();
        }

    }
}
