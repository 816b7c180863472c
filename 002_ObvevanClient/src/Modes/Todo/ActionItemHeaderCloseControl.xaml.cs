/*
 * Collapsed header row of an action item. It binds the done checkbox, title, priority, state,
 * project and do-today flag to the current item and shows its tags. It also shows how many days
 * remain until the due date. Timer ticks show elapsed minutes as the done checkbox's label.
 */
using System.Windows.Controls;
using Obvevan.Addins.Sdk;
using System.Windows.Media;
using Obvevan.Client.Controls;
using Obvevan.Client.Properties;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionItemHeaderCloseControl.xaml
    /// </summary>
    internal partial class ActionItemHeaderCloseControl : ExpandableItemView
    {
        internal ActionItemHeaderCloseControl()
        {
            InitializeComponent();
        }

        protected override void OnItemChanged()
        {
            // Done and Priority are bound two-way, so changing them in the header writes to the
            // item; title, state, project and DoToday are passed no mode here.
            ExtensionHelper.UpdateBinding(chkDone, CheckBox.IsCheckedProperty, Item, "Done", System.Windows.Data.BindingMode.TwoWay); 
            ExtensionHelper.UpdateBinding(txtTitle, TextBlock.TextProperty, Item, "Title");
            ExtensionHelper.UpdateBinding(priority, PriorityControl.PriorityProperty, Item, "Priority", System.Windows.Data.BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(state, StateControl.StateProperty, Item, "State");
            ExtensionHelper.UpdateBinding(state, StateControl.ProjectProperty, Item, "Project");
            ExtensionHelper.UpdateBinding(favority, FavoriteControl.CheckedProperty, Item, "DoToday");
            IAction item = Item as IAction;
            tagsEditor.SelectedTags = item != null ? item.Tags : null;

            UpdateDueDays();
        }

        /// <summary>
        /// A positive value shows the count followed by the minutes label, for example 5 gives "5"
        /// plus that label; zero or negative clears the label.
        /// </summary>
        internal override void SetTimerTick(int value)
        {
            chkDone.Content = value > 0 ? value.ToString() + Properties.Resources.HeaderActionMinutesLabel : null;
        }

        /// <summary>
        /// Casts Item straight to IAction. For DueDays 3 it shows black "3"; for 0 or -2 it shows
        /// red. With no due date the panel is hidden; with a null Item the panel is left as it was.
        /// </summary>
        private void UpdateDueDays()
        {
            if (Item != null)
            {
                IAction action = (IAction)Item;
                if (action.HasDueDate)
                {
                    txtDueDays.Text = action.DueDays.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    txtDueDays.Foreground = action.DueDays > 0 ? Brushes.Black : Brushes.Red;
                    panelDueDays.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    panelDueDays.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }
    }
}
