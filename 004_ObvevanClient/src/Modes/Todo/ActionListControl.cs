using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Controls.Calendar;
using Obvevan.Client.Modes.Todo.Filters;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionListControl.xaml
    /// </summary>
    internal partial class ActionListControl : ModeControl
    {
        /// <summary>
        /// One timer per row whose done state was toggled; a row is removed from the list when its
        /// timer runs out.
        /// </summary>
        private readonly List<DoneTimer> doneTimers;

        private MonthView calendarView;

        /// <summary>
        /// The drag-drop manager is created for its effect on the list box and no reference to it
        /// is kept here.
        /// </summary>
        public ActionListControl()
        {
            InitializeComponent();
            new DragDropManager<ListBox, ExpandableItem>(listView1);
            doneTimers = new List<DoneTimer>();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+0 to Ctrl+4 select a priority filter, Delete removes the selected tasks and
            // Return expands or collapses the focused row.
            var mode = (TodoMode) ModeBase;
            if(e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                switch(e.Key)
                {
                    case Key.D0:
                        mode.ApplyTemplate();
                        break;
                    case Key.D1:
                        mode.SelectPriority(ActionPriorityType.High);
                        break;
                    case Key.D2:
                        mode.SelectPriority(ActionPriorityType.Medium);
                        break;
                    case Key.D3:
                        mode.SelectPriority(ActionPriorityType.Low);
                        break;
                    case Key.D4:
                        mode.SelectPriority(ActionPriorityType.None);
                        break;
                }
            }
            if(e.Key == Key.Delete)
            {
                mode.DeleteSelected();
            }
            var item = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as ActionItemView;
            if(item != null)
            {
                switch(e.Key)
                {
                    case Key.Return:
                        item.IsExpanded = !item.IsExpanded;
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Space is caught in the preview pass so it toggles done on the focused task before the
        /// row's own controls can react to it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            var item = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as ActionItemView;
            if(item != null)
            {
                var itemBase = item.Item as IAction;
                if(itemBase != null)
                {
                    switch(e.Key)
                    {
                        case Key.Space:
                            itemBase.Done = !itemBase.Done;
                            item.UpdateValues();
                            break;
                    }
                }
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Handlers are detached from the old communicator before it changes and attached to the
        /// new one afterwards, so events never reach this control twice.
        /// </summary>
        protected internal override void OnCommunicatorChanging()
        {
            base.OnCommunicatorChanging();
            if(Communicator != null)
            {
                Communicator.SelectedTodoViewModeChanged -= OnSelectedTodoViewModeChanged;
                Communicator.ActionAdded -= OnActionAdded;
                Communicator.ActionChanged -= OnActionChanged;
                Communicator.ActionDeleted -= OnActionDeleted;
                Communicator.ActionTemplateAdded -= OnActionTemplateAdded;
                Communicator.ActionTemplateDeleted -= OnActionTemplateDeleted;
                Communicator.ActionTagAdded -= OnActionTagAdded;
                Communicator.ActionTagDeleted -= OnActionTagDeleted;
                Communicator.Locked -= OnLocked;
                Communicator.AfterSync -= OnAfterSync;
            }
        }

        private void OnActionTagDeleted(ITag tag)
        {
            RefreshActions();
        }

        private void OnActionTagAdded(ITag tag)
        {
            RefreshActions();
        }

        private void OnActionTemplateDeleted(IActionTemplate sender)
        {
            RefreshActions();
        }

        private void OnActionTemplateAdded(IActionTemplate sender)
        {
            RefreshActions();
        }

        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();
            if(Communicator != null)
            {
                Communicator.SelectedTodoViewModeChanged += OnSelectedTodoViewModeChanged;
                Communicator.ActionAdded += OnActionAdded;
                Communicator.ActionChanged += OnActionChanged;
                Communicator.ActionDeleted += OnActionDeleted;
                Communicator.ActionTemplateAdded += OnActionTemplateAdded;
                Communicator.ActionTemplateDeleted += OnActionTemplateDeleted;
                Communicator.ActionTagAdded += OnActionTagAdded;
                Communicator.ActionTagDeleted += OnActionTagDeleted;
                Communicator.Locked += OnLocked;
                Communicator.AfterSync += OnAfterSync;
            }
            RefreshActions();
        }

        private void OnAfterSync()
        {
            RefreshActions();
        }

        private void OnLocked()
        {
            RefreshActions();
        }

        private void OnSelectedTodoViewModeChanged()
        {
            RefreshActions();
        }

        /// <summary>
        /// Rebuilds the list or calendar from the selected filter. Skipped entirely during sync; a
        /// refresh follows once sync ends.
        /// </summary>
        internal void RefreshActions()
        {
            if(Communicator != null && Communicator.IsSyncActive)
            {
                return;
            }
            // Pending done timers belong to the old rows, so they are stopped and dropped before
            // the rows are reused.
            foreach(DoneTimer doneTimer in doneTimers)
            {
                doneTimer.Stop();
            }
            doneTimers.Clear();

            IEnumerable<IItemBase> filteredActions;
            var isScheduleView = false;
            if(Communicator != null && Communicator.SelectedActionFilter != null)
            {
                // The calendar is shown only for the review-scheduled filter with an action
                // sorter; every other case uses the list.
                isScheduleView = Communicator.SelectedActionFilter.CurrentSorter is ActionSorter;
                filteredActions = Communicator.GetFilteredActions(isScheduleView);
            }
            else
            {
                filteredActions = new List<IItemBase>();
            }

            if(Communicator != null && Communicator.SelectedActionFilter is ReviewScheduledFilter && isScheduleView)
            {
                if(calendarView == null)
                {
                    calendarView = new MonthView();
                    grid.Children.Add(calendarView);
                }
                var appointments = new List<Appointment>();
                foreach(IAction action in filteredActions)
                {
                    // Only tasks with a date, start time and duration can be placed, e.g. day plus
                    // 09:30 plus 45 minutes ends at 10:15.
                    if(action.ScheduledFor != null && action.StartTime != null && action.Duration != null)
                    {
                        var appointment = new Appointment();
                        appointment.StartTime = action.ScheduledFor.Value.Add(action.StartTime.Value);
                        appointment.EndTime = appointment.StartTime.AddMinutes(action.Duration.Value);
                        appointment.Subject = action.Title;
                        appointment.Details = action.Notes;
                        // Deleted tasks are shown like finished ones.
                        appointment.Done = action.Done || action.IsDeleted;
                        // The first tag's colour is used, with full opacity; untagged tasks get a
                        // fixed grey-blue.
                        if(action.Tags.Count > 0)
                        {
                            RgbColor rgbColor = action.Tags[0].Color;
                            appointment.Color = Color.FromArgb(255, rgbColor.Red, rgbColor.Green, rgbColor.Blue);
                        }
                        else
                        {
                            appointment.Color =
                                Color.FromArgb(255,
                                               127,
                                               127,
                                               200);
                        }
                        appointments.Add(appointment);
                    }
                }
                calendarView.MonthAppointments = appointments;
            }
            else
            {
                if(calendarView != null)
                {
                    grid.Children.Remove(calendarView);
                    calendarView = null;
                }
                // Rows are reused: extra ones are disposed from the front and missing ones
                // appended, then each row is pointed at its task in order.
                listView1.BeginInit();
                while(listView1.Items.Count > filteredActions.Count())
                {
                    ((ActionItemView) listView1.Items[0]).Dispose();
                    listView1.Items.RemoveAt(0);
                }
                if(Communicator != null)
                {
                    // New rows need the communicator, so without one only removal happens and the
                    // list can end up empty.
                    while(listView1.Items.Count < filteredActions.Count())
                    {
                        listView1.Items.Add(new ActionItemView(Communicator, null, Communicator.UserManager.GetUsers()));
                    }
                }
                int i = 0;
                foreach(IItemBase itemBase in filteredActions)
                {
                    var item = (ActionItemView) listView1.Items[i++];
                    // A row keeps its expanded state only while it still shows the same task.
                    if(!ReferenceEquals(item.Item, itemBase))
                    {
                        item.IsExpanded = false;
                    }
                    item.Item = itemBase;
                }
                listView1.EndInit();
            }
            // An empty result replaces the list with a message. It names the selected tags and
            // text filter when the filter could match items, e.g. "work, urgent, call"; otherwise
            // it uses a plain message.
            if(Communicator != null && !Communicator.IsLocked && Communicator.SelectedActionFilter != null && filteredActions.FirstOrDefault() == null)
            {
                listView1.Visibility = Visibility.Collapsed;
                txtResult.Visibility = Visibility.Visible;
                if(Communicator.SelectedActionFilter.GetMaxCount(Communicator.Core.Items) > 0)
                {
                    string filterString = string.Empty;
                    foreach(ITag tag in Communicator.SelectedTags)
                    {
                        if(filterString.Length > 0)
                        {
                            filterString += ", ";
                        }
                        filterString += tag.Title;
                    }
                    if(!string.IsNullOrEmpty(Communicator.TextFilter))
                    {
                        if(filterString.Length > 0)
                        {
                            filterString += ", ";
                        }
                        filterString += Communicator.TextFilter;
                    }
                    txtResult.Text = string.Format(Resources2.LocalizedText177(), filterString);
                }
                else
                {
                    txtResult.Text = Resources2.LocalizedText176();
                }
            }
            else
            {
                listView1.Visibility = calendarView != null ? Visibility.Collapsed : Visibility.Visible;
                txtResult.Visibility = Visibility.Collapsed;
                txtResult.Text = string.Empty;
            }
        }

        /// <summary>
        /// A done change toggles that row's timer: the first change starts it, a second change
        /// before it runs out cancels it, so unticking keeps the task.
        /// </summary>
        private void OnActionChanged(IAction action, string fieldname)
        {
            if(Communicator.IsSyncActive)
            {
                return;
            }
            if(fieldname == "Title" || fieldname == "ActionState" ||
               fieldname == "ProjectName")
            {
                RefreshActions();
            }
            if(fieldname == SelectableItem.DonePropertyName)
            {
                ExpandableItem itemView =
                    listView1.Items.Cast<ExpandableItem>().FirstOrDefault(o => ReferenceEquals(o.Item, action));
                if(itemView != null)
                {
                    DoneTimer doneTimer = doneTimers.FirstOrDefault(o => ReferenceEquals(o.DoneTimerItem, itemView));
                    if(doneTimer != null)
                    {
                        doneTimer.Stop();
                        doneTimers.Remove(doneTimer);
                    }
                    else
                    {
                        doneTimer = new DoneTimer(itemView);
                        doneTimer.DoneTimerOutOfTime += DoneTimerOutOfTime;
                        doneTimer.Start();
                        doneTimers.Add(doneTimer);
                    }
                }
            }
        }

        /// <summary>
        /// On timeout only the row is removed and disposed; the list is not rebuilt.
        /// </summary>
        private void DoneTimerOutOfTime(DoneTimer doneTimer)
        {
            doneTimers.Remove(doneTimer);
            listView1.Items.Remove(doneTimer.DoneTimerItem);
            doneTimer.DoneTimerItem.Dispose();
        }

        private void OnActionAdded(IAction action)
        {
            RefreshActions();
        }

        private void OnActionDeleted(IAction action)
        {
            RefreshActions();
        }

        /// <summary>
        /// The mode always receives the tasks behind all selected rows, in selection order.
        /// </summary>
        private void ListView1SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            List<IItemBase> value =
                listView1.SelectedItems.Cast<object>().Select(item => ((ExpandableItem) item).Item).ToList();
            ModeBase.SelectedItems = value;
        }

        internal override void OnViewDeactivated()
        {
            listView1.SelectedItems.Clear();
            ((TodoMode) ModeBase).SelectedActionToPopupEditor(false);
        }

        internal override void OnViewActiveted()
        {
            base.OnViewActiveted();
            ((TodoMode) ModeBase).SelectedActionToPopupEditor(true);
        }

        internal void RefreshSelectedItems()
        {
            foreach(ActionItemView item in listView1.SelectedItems)
            {
                item.UpdateValues();
            }
        }

        /// <summary>
        /// A mouse press on the list clears the selection.
        /// </summary>
        private void ListView1MouseDown(object sender, MouseButtonEventArgs e)
        {
            listView1.SelectedItems.Clear();
        }
    }
}
