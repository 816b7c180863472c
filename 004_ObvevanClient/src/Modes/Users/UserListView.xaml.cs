/*
 * Shows the current user list as item controls and keeps it in step with the communicator:
 * handlers attach when a communicator is set and detach before it changes, and most user events
 * simply rebuild the list through RefreshUsers. The rebuild disposes and clears the old items,
 * then refills them from the communicator's filtered users only while the view is active and the
 * communicator is not locked. Keyboard input acts on the selected users (Ctrl+1 to Ctrl+4 for
 * priority, Delete to remove) or on the focused item (Return to expand, Space to mark as
 * contacted). Selection changes are passed on to the owning UserMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Handlers;

namespace Obvevan.Client.Modes.Users
{
    partial class UserListView
    {
        /// <summary>
        /// Set only by OnViewActiveted and OnViewDeactivated; while false, RefreshUsers empties the
        /// list without refilling it.
        /// </summary>
        private bool listActivated;

        #region constructor
        public UserListView()
        {
            InitializeComponent();
            // Creates a drag-drop manager over listView1 for ExpandableItem entries; the instance
            // is not kept in a field.
            new Controls.DragDropManager<ListBox, Controls.ExpandableItem>(listView1);
        }
        #endregion

        #region Connection

        /// <summary>
        /// Detaches every handler that OnCommunicatorChanged attaches, so handlers don't pile up on
        /// the old communicator; the two lists must stay in step.
        /// </summary>
        protected internal override void OnCommunicatorChanging()
        {
            base.OnCommunicatorChanging();
            if (Communicator == null) return;
            Communicator.UserAdded -= OnUserAdded;
            Communicator.UserChanged -= OnUserChanged;
            Communicator.UserDeleted -= OnUserDeleted;
            Communicator.SelectedUserViewModeChanged -= OnSelectedUserViewModeChanged;
            Communicator.Locked -= OnLocked;
            Communicator.AfterSync -= OnAfterSync;
        }

        /// <summary>
        /// The refresh runs even when the new communicator is null, and in that case RefreshUsers
        /// just clears the list.
        /// </summary>
        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();
            if (Communicator != null)
            {
                Communicator.UserAdded += OnUserAdded;
                Communicator.UserChanged += OnUserChanged;
                Communicator.UserDeleted += OnUserDeleted;
                Communicator.SelectedUserViewModeChanged += OnSelectedUserViewModeChanged;
                Communicator.Locked += OnLocked;
                Communicator.AfterSync += OnAfterSync;
            }
            RefreshUsers();
        }
        private void OnAfterSync()
        {
            RefreshUsers();
        }

        private void OnLocked()
        {
            RefreshUsers();
        }

        private void OnUserChanged(IUser user, string fieldname)
        {
            RefreshUsers();
        }

        private void OnSelectedUserViewModeChanged()
        {
            RefreshUsers();
        }

        /// <summary>
        /// While a sync is active, adds and deletes don't each rebuild the list; OnAfterSync
        /// rebuilds it once when the sync ends.
        /// </summary>
        private void OnUserDeleted(IUser user)
        {
            if (!Communicator.IsSyncActive) RefreshUsers();
        }

        private void OnUserAdded(IUser user)
        {
            if (!Communicator.IsSyncActive) RefreshUsers();
        }

        /// <summary>
        /// Rebuilds only when there is no communicator, or when no sync is active and
        /// SelectedActionFilter is not null; otherwise the list is left as it is. With no
        /// communicator the result is an empty list.
        /// </summary>
        private void RefreshUsers()
        {
            if (Communicator == null
                || (!Communicator.IsSyncActive && Communicator.SelectedActionFilter != null))
            {
                listView1.BeginInit();
                foreach (Controls.ExpandableItem item in listView1.Items)
                {
                    // Each old item is disposed before Clear drops it from the list.
                    item.Dispose();
                }
                listView1.Items.Clear();
                if (Communicator != null && !Communicator.IsLocked && listActivated)
                {
                    IEnumerable<IItemBase> filteredUsers = Communicator.GetFilteredUsers();
                    foreach (var itemBase in filteredUsers)
                    {
                        listView1.Items.Add(new UserItemControl(Communicator, itemBase));
                    }
                }
                listView1.EndInit();
            }
        }

        #endregion

        #region input control

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Takes a copy of the selection so that the loop keeps working even if the list
            // changes under it, for example through a refresh.
            ArrayList selected = new ArrayList(listView1.SelectedItems);
            // The cast throws if a selected entry is not a UserItemControl, and entries whose Item
            // is not an IUser are skipped.
            foreach (UserItemControl o in selected)
            {
                IUser user = o.Item as IUser;
                if (user == null) continue;
                switch (e.Key)
                {
                    case Key.D1:
                        // Inside the switch, continue moves to the next selected item. Ctrl must
                        // be the only modifier held, so Ctrl+Shift+1 changes nothing, while Ctrl+2
                        // sets every selected user to Medium.
                        if (e.KeyboardDevice.Modifiers != ModifierKeys.Control) continue;
                        user.Priority = ActionPriorityType.High;
                        o.UpdateValues();
                        break;
                    case Key.D2:
                        if (e.KeyboardDevice.Modifiers != ModifierKeys.Control) continue;
                        user.Priority = ActionPriorityType.Medium;
                        o.UpdateValues();
                        break;
                    case Key.D3:
                        if (e.KeyboardDevice.Modifiers != ModifierKeys.Control) continue;
                        user.Priority = ActionPriorityType.Low;
                        o.UpdateValues();
                        break;
                    case Key.D4:
                        if (e.KeyboardDevice.Modifiers != ModifierKeys.Control) continue;
                        user.Priority = ActionPriorityType.Odd;
                        o.UpdateValues();
                        break;
                    case Key.Delete:
                        // Delete removes each selected user no matter which modifiers are held.
                        Communicator.UserManager.RemoveUser(user);
                        break;
                    default:
                        continue;
                }
            }

            // Return acts on the focused item, not on the selection, and toggles whether it is
            // expanded.
            var focusedControl = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as UserItemControl;
            if (focusedControl != null)
            {
                switch (e.Key)
                {
                    case Key.Return:
                        focusedControl.IsExpanded = !focusedControl.IsExpanded;
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Space on a focused user that needs contact clears the flag and stamps LastContact
            // with today's date. The event is not marked handled, so it still goes on.
            var focusedControl = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as UserItemControl;
            if (focusedControl != null)
            {
                var user = focusedControl.Item as IUser;
                if (user != null)
                {
                    switch (e.Key)
                    {
                        case Key.Space:
                            if (user.ContactRequired)
                            {
                                user.ContactRequired = false;
                                user.LastContact = DateTime.Today;
                                focusedControl.UpdateValues();
                            }
                            break;
                    }
                }
            }
            base.OnPreviewKeyDown(e);
        }

        #region Public Methods

        /// <summary>
        /// Redraws the values of the selected items without rebuilding the list.
        /// </summary>
        internal void RefreshSelectedItems()
        {
            foreach (UserItemControl item in listView1.SelectedItems)
            {
                item.UpdateValues();
            }
        }

        #endregion

        /// <summary>
        /// Every selected item must be an ExpandableItem, and ModeBase must be a UserMode, or
        /// the casts throw.
        /// </summary>
        private void ListView1SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Replaces the mode's whole SelectedItems list on every change; an empty selection
            // gives an empty list.
            var selItems = new List<IItemBase>();
            foreach (var item in listView1.SelectedItems)
            {
                selItems.Add(((Controls.ExpandableItem)item).Item);
            }
            ((UserMode)ModeBase).SelectedItems = selItems;
        }
        #endregion



        internal override void OnViewActiveted()
        {
            base.OnViewActiveted();
            // The flag must be set before the refresh, because RefreshUsers reads it to decide
            // whether to refill the list.
            listActivated = true;
            RefreshUsers();
        }

        internal override void OnViewDeactivated()
        {
            base.OnViewDeactivated();
            // Clearing the flag first makes this refresh leave the list empty.
            listActivated = false;
            RefreshUsers();
        }
    }
}
