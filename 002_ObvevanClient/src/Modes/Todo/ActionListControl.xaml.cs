using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Obvevan.Addins.Sdk;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Controls;
using Obvevan.Client.Controls.Calendar;

namespace Obvevan.Client.Modes.Todo
{
    internal partial class ActionListControl
    {
        /// <summary>
        /// Holds one timer per item whose Done state has just changed. When a timer expires, its
        /// item is removed from the list. The list is emptied on every refresh so that no timer
        /// acts on a rebuilt list.
        /// </summary>
        private readonly List<DoneTimer> doneTimers;
        /// <summary>
        /// Null while the list is shown. SetCalendarViewItems creates it and SetListViewItems
        /// removes it, and ClearReasonForEmptyActionlist uses whether it is null to decide if
        /// listView1 is visible.
        /// </summary>
        private Obvevan.Client.Controls.Calendar.MonthView calendarView;

        public ActionListControl()
        {
            InitializeComponent();

            // The created manager is not assigned to anything; only the work its constructor does
            // on listView1 is used.
            new DragDropManager<ListBox, ExpandableItem>(this.listView1);
            this.doneTimers = new List<DoneTimer>();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            TodoMode todoMode = (TodoMode)ModeBase;
            // Equality rather than a flag test means only Ctrl on its own matches; Ctrl+Shift+1,
            // for example, does nothing here. The digits map 0 to template, 1 to Normal, 2 to
            // High, 3 to Urgent and 4 to Low.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case Key.D0:
                        todoMode.ApplyTemplate();
                        break;

                    case Key.D1:
                        todoMode.SetPriorityForSelectedActions(ActionPriorityType.Normal);
                        break;

                    case Key.D2:
                        todoMode.SetPriorityForSelectedActions(ActionPriorityType.High);
                        break;

                    case Key.D3:
                        todoMode.SetPriorityForSelectedActions(ActionPriorityType.Urgent);
                        break;

                    case Key.D4:
                        todoMode.SetPriorityForSelectedActions(ActionPriorityType.Low);
                        break;
                }
            }

            // Delete is checked with no modifier test, so it also fires while Ctrl or Shift is
            // held.
            switch (e.Key)
            {
                case Key.Delete:
                    todoMode.DeleteSelectedActions();
                    break;
            }

            // Looks up the focused element inside this control's focus scope; Return toggles
            // expansion only when that element is an ExpandableItem.
            ExpandableItem expandable = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as ExpandableItem;
            if (expandable != null)
            {
                switch (e.Key)
                {
                    case Key.Return:
                        expandable.IsExpanded = !expandable.IsExpanded;
                        break;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Space is handled in the preview phase, so Done is toggled before the focused item sees
        /// the key. The event is not marked handled, so it still continues on to the item.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            ExpandableItem expandable = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as ExpandableItem;
            if (expandable != null)
            {
                IAction action = expandable.Item as IAction;
                if (action != null)
                {
                    switch (e.Key)
                    {
                        case Key.Space:
                            action.Done = !action.Done;
                            expandable.UpdateValues();
                            break;
                    }
                }
            }

            base.OnPreviewKeyDown(e);
        }


        /// <summary>
        /// The base method runs first, then every handler attached in OnCommunicatorChanged is
        /// detached from the communicator that is about to be replaced. Any handler added there
        /// must also be removed here, or the old communicator keeps refreshing this control.
        /// </summary>
        protected internal override void OnCommunicatorChanging()
        {
            base.OnCommunicatorChanging();

            if (Communicator != null)
            {
                Communicator.SelectedTodoViewModeChanged -= this.OnSelectedTodoViewModeChanged;

                Communicator.ActionAdded -= this.OnActionAdded;
                Communicator.ActionChanged -= this.OnActionChanged;
                Communicator.ActionDeleted -= this.OnActionDeleted;

                Communicator.ActionTemplateAdded -= this.OnActionTemplateAdded;
                Communicator.ActionTemplateDeleted -= this.OnActionTemplateDeleted;

                Communicator.ActionTagAdded -= this.OnActionTagAdded;
                Communicator.ActionTagDeleted -= this.OnActionTagDeleted;

                Communicator.Locked -= this.OnLocked;

                Communicator.AfterSync -= this.OnAfterSync;
            }
        }

        private void OnActionTagDeleted(ITag tag)
        {
            this.RefreshActions();
        }

        private void OnActionTagAdded(ITag tag)
        {
            this.RefreshActions();
        }

        private void OnActionTemplateDeleted(IActionTemplate sender)
        {
            this.RefreshActions();
        }

        private void OnActionTemplateAdded(IActionTemplate sender)
        {
            this.RefreshActions();
        }

        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();

            if (Communicator != null)
            {
                Communicator.SelectedTodoViewModeChanged += this.OnSelectedTodoViewModeChanged;

                Communicator.ActionAdded += this.OnActionAdded;
                Communicator.ActionChanged += this.OnActionChanged;
                Communicator.ActionDeleted += this.OnActionDeleted;

                Communicator.ActionTemplateAdded += this.OnActionTemplateAdded;
                Communicator.ActionTemplateDeleted += this.OnActionTemplateDeleted;

                Communicator.ActionTagAdded += this.OnActionTagAdded;
                Communicator.ActionTagDeleted += this.OnActionTagDeleted;

                Communicator.Locked += this.OnLocked;

                Communicator.AfterSync += this.OnAfterSync;
            }

            // The refresh runs even when Communicator is null, which clears the list through the
            // empty-sequence branch.
            this.RefreshActions();
        }

        private void OnAfterSync()
        {
            this.RefreshActions();
        }

        private void OnLocked()
        {
            this.RefreshActions();
        }

        private void OnSelectedTodoViewModeChanged()
        {
            this.RefreshActions();
        }

        /// <summary>
        /// Does nothing while a sync is active; OnAfterSync refreshes once the sync is over.
        /// Without a Communicator or selected filter the view is filled with an empty sequence.
        /// </summary>
        internal void RefreshActions()
        {
            if (Communicator != null && Communicator.IsSyncActive)
            {
                return;
            }

            // Pending Done timers are stopped because the containers they point at are about to be
            // reused for other actions.
            foreach (var timer in doneTimers)
            {
                timer.Stop();
            }

            doneTimers.Clear();

            IEnumerable<IItemBase> todos;
            bool isScheduledView = false;

            if (Communicator != null && Communicator.SelectedActionFilter != null)
            {
                isScheduledView = (Communicator.SelectedActionFilter.CurrentSorter is ActionCalendarSorter);
                todos = Communicator.GetFilteredActions();
            }
            else
            {
                todos = new List<IItemBase>();
            }

            // The calendar is used only when a ReviewScheduledFilter is selected and its sorter is
            // an ActionCalendarSorter; every other case shows the list.
            if (Communicator != null && Communicator.SelectedActionFilter is ReviewScheduledFilter && isScheduledView)
            {
                SetCalendarViewItems(todos);
            }
            else
            {
                SetListViewItems(todos);
            }

            // With a calendar sorter the empty message is suppressed even when the list view is
            // showing, and it is also suppressed while locked.
            if (Communicator != null && !Communicator.IsLocked && Communicator.SelectedActionFilter != null && todos.FirstOrDefault() == null && !isScheduledView)
            {
                this.ShowReasonForEmptyActionlist();
            }
            else
            {
                this.ClearReasonForEmptyActionlist();
            }
        }

        /// <summary>
        /// Reuses existing containers instead of rebuilding them. Surplus ones are disposed and
        /// removed from the front, missing ones are added, then actions are assigned by position.
        /// For example, 5 containers and 3 actions removes the first two and gives actions 0 to 2
        /// to the remaining three.
        /// </summary>
        private void SetListViewItems(IEnumerable<IItemBase>  filteredActions)
        {
            if (this.calendarView != null)
            {
                this.grid.Children.Remove(this.calendarView);
                this.calendarView = null;
            }

            try
            {
                this.listView1.BeginInit();

                while (this.listView1.Items.Count > filteredActions.Count())
                {
                    ((ExpandableItem)this.listView1.Items[0]).Dispose();
                    this.listView1.Items.RemoveAt(0);
                }

                // With no Communicator no containers are added. RefreshActions passes an empty
                // sequence in that case, so the loop below finds nothing to assign.
                if (Communicator != null)
                {
                    while (this.listView1.Items.Count < filteredActions.Count())
                    {
                        // Created with a null item; the assignment loop below sets the real
                        // action.
                        this.listView1.Items.Add(new ActionItemView(Communicator, null, Communicator.TorlaLin.GetUsers()));
                    }
                }

                int listindex = 0;
                foreach (var action in filteredActions)
                {
                    ExpandableItem expitem = (ExpandableItem)this.listView1.Items[listindex];
                    // An item stays expanded only if the same action lands in the same slot;
                    // otherwise it is collapsed.
                    if (!ReferenceEquals(expitem.Item, action))
                    {
                        expitem.IsExpanded = false;
                    }

                    expitem.Item = action;
                    listindex++;
                }
            }
            finally
            {
                // EndInit runs in finally so the list leaves the initialising state even if
                // filling it throws.
                this.listView1.EndInit();
            }
        }

        /// <summary>
        /// Creates the MonthView on first use and adds it to the grid. The foreach casts each item
        /// to IAction, so any other item type throws.
        /// </summary>
        private void SetCalendarViewItems(IEnumerable<IItemBase> filteredActions)
        {
            if (this.calendarView == null)
            {
                this.calendarView = new MonthView();
                this.grid.Children.Add(this.calendarView);
            }

            List<Appointment> appointments = new List<Appointment>();

            foreach (IAction action in filteredActions)
            {
                // Actions that lack a date, a start time or a duration are left out of the
                // calendar.
                if (action.ScheduledFor.HasValue && action.StartTime.HasValue && action.Duration.HasValue)
                {
                    var appointment = new Appointment();
                    // A date of midnight plus a start time of 09:30 gives 09:30 on that day; a
                    // duration of 45 then gives an end time of 10:15.
                    appointment.StartTime = action.ScheduledFor.Value.Add(action.StartTime.Value);
                    appointment.EndTime = appointment.StartTime.AddMinutes(action.Duration.Value);
                    appointment.Subject = action.Title;
                    appointment.Details = action.Notes;
                    // Deleted actions are drawn as done.
                    appointment.Done = action.Done || action.IsDeleted;
                    if (action.Tags.Count > 0)
                    {
                        var color = action.Tags[0].Color;
                        // Uses the first tag's colour, fully opaque.
                        appointment.Color = new Color { A = 255, R = color.Red, G = color.Green, B = color.Blue };
                    }
                    else
                    {
                        appointment.Color = new Color { A = 255, R = 127, G = 127, B = 200 };
                    }

                    appointments.Add(appointment);
                }
            }

            // The whole appointment list is replaced on every call.
            this.calendarView.MonthAppointments = appointments;
        }

        /// <summary>
        /// Hides the list and shows the text. If the filter's maximum count over all core items is
        /// above zero, the message names the selected tags and the text filter. For example, tags
        /// Work and Home with text call give "Work, Home, call". Otherwise it reports that the
        /// database has no actions.
        /// </summary>
        private void ShowReasonForEmptyActionlist()
        {
            this.listView1.Visibility = Visibility.Collapsed;
            this.txtResult.Visibility = Visibility.Visible;

            if (Communicator.SelectedActionFilter.GetMaxCount(Communicator.Core.Items) > 0)
            {
                string tag = string.Empty;
                if (Communicator.SelectedTags != null)
                {
                    foreach (var item in Communicator.SelectedTags)
                    {
                        if (tag.Length > 0)
                        {
                            tag += ", ";
                        }

                        tag += item.Title;
                    }
                }

                if (!string.IsNullOrEmpty(Communicator.TextFilter))
                {
                    if (tag.Length > 0)
                    {
                        tag += ", ";
                    }

                    tag += Communicator.TextFilter;
                }

                if (string.IsNullOrEmpty(tag))
                {
                    // Used when neither tags nor a text filter contributed anything.
                    tag = Strings.ActionFilterFolder;
                }

                this.txtResult.Text = string.Format(Strings.NoActionInFilteredFolder, tag);
            }
            else
            {
                this.txtResult.Text = Strings.NoActionsInDatabase;
            }
        }

        private void ClearReasonForEmptyActionlist()
        {
            // The list stays hidden while the calendar exists, because the calendar takes its
            // place in the grid.
            this.listView1.Visibility = (this.calendarView != null ? Visibility.Collapsed : Visibility.Visible);
            this.txtResult.Visibility = Visibility.Collapsed;
            this.txtResult.Text = string.Empty;
        }

        /// <summary>
        /// Ignored during sync. Changes to the listed fields can move an action between filters, so
        /// they trigger a full refresh.
        /// </summary>
        private void OnActionChanged(IAction action, string fieldname)
        {
            if (!Communicator.IsSyncActive)
            {
                if (fieldname == "State" || fieldname == "ScheduledFor" || fieldname == "StartTime" || fieldname == "IsDeleted" || fieldname == "Project" || fieldname == "DoToday")
                {
                    RefreshActions();
                }

                // A Done change starts a timer for the action's item. A second change before the
                // timer expires cancels it, so toggling back keeps the item in the list.
                if (fieldname == "Done")
                {
                    var expitem = this.listView1.Items.Cast<ExpandableItem>().FirstOrDefault(i => ReferenceEquals(i.Item, action));
                    if (expitem != null)
                    {
                        var timer = doneTimers.FirstOrDefault(dt => ReferenceEquals(dt.Item, expitem));
                        if (timer != null)
                        {
                            timer.Stop();
                            doneTimers.Remove(timer);
                        }
                        else
                        {
                            timer = new DoneTimer(expitem);
                            timer.TimeOut += DoneTimerOutOfTime;
                            timer.Start();
                            doneTimers.Add(timer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes only this one container and disposes it, instead of running a full refresh.
        /// </summary>
        private void DoneTimerOutOfTime(DoneTimer doneTimer)
        {
            doneTimers.Remove(doneTimer);
            this.listView1.Items.Remove(doneTimer.Item);
            doneTimer.Item.Dispose();
        }

        private void OnActionAdded(IAction action)
        {
            RefreshActions();

            // Scrolls to the new action's container; RefreshActions has already run above and
            // placed it in the list.
            if (Communicator != null && !Communicator.IsSyncActive)
            {
                foreach (ExpandableItem item in this.listView1.Items)
                {
                    if (item.Item == action)
                    {
                        this.listView1.ScrollIntoView(item);
                    }
                }
            }
        }

        private void OnActionDeleted(IAction action)
        {
            RefreshActions();
        }

        private void ListView1SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Maps the selected containers to their underlying items and gives them to the mode.
            var selectedActions = this.listView1.SelectedItems.Cast<object>().Select(item => ((ExpandableItem)item).Item).ToList();
            ModeBase.SelectedItems = selectedActions;
        }

        internal override void OnViewDeactivated()
        {
            // Clears the selection on deactivation and passes false to the mode; activation below
            // passes true.
            this.listView1.SelectedItems.Clear();
            ((TodoMode)ModeBase).SelectedActionToPopupEditor(false);
        }

        internal override void OnViewActiveted()
        {
            base.OnViewActiveted();
            ((TodoMode)ModeBase).SelectedActionToPopupEditor(true);
        }

        internal void RefreshSelectedItems()
        {
            foreach (ExpandableItem item in this.listView1.SelectedItems)
            {
                item.UpdateValues();
            }
        }

        private void ListView1MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any MouseDown that reaches this handler clears the whole selection.
            this.listView1.SelectedItems.Clear();
        }

        /// <summary>
        /// Only ExpandableItem data is handled. From the drop point it hit-tests upward in 32-pixel
        /// steps until it finds an item or Y drops below 0. For example, a drop at Y=70 tries 70,
        /// 38 and 6. A drop at Y=1 is first moved to 4.
        /// </summary>
        private void ListView1Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ExpandableItem)))
            {
                Point position = e.GetPosition(this.listView1);
                if (position.Y < 3)
                {
                    position.Offset(0, 3);
                }

                while (position.Y >= 0)
                {
                    ExpandableItem targetItem = GetExpandableItemAtPosition(position);
                    if (targetItem != null)
                    {
                        ExpandableItem droppedItem = e.Data.GetData(typeof(ExpandableItem)) as ExpandableItem;
                        ((TodoMode)ModeBase).ChangeFolderSelectedItems(droppedItem.Item as IAction, targetItem.Item as IAction);
                        // Refreshes after the mode has changed the dropped action relative to the
                        // target action.
                        RefreshActions();
                        return;
                    }
                    else
                    {
                        position.Offset(0, -32);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree from the hit element to the nearest ExpandableItem. It starts
        /// with the parent, so the hit element itself is never tested. A miss, or a hit on
        /// something that is not a Visual, returns null.
        /// </summary>
        public ExpandableItem GetExpandableItemAtPosition(Point pt)
        {
            Visual visual = this.listView1.InputHitTest(pt) as Visual;
            while (visual != null)
            {
                visual = (Visual)VisualTreeHelper.GetParent(visual);
                ExpandableItem control = visual as ExpandableItem;
                if (control != null)
                {
                    return control;
                }
            }

            return null;
        }
    }
}
