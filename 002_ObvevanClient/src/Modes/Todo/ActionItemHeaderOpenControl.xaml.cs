/*
 * Expanded header of an action item. Here the title is a TextBox and help text is registered for
 * favorite, priority, done and title. DoToday and Priority are bound two-way, while Done, title,
 * state and project are passed no mode. Timer ticks set the done checkbox label the same way as in
 * the collapsed header.
 */
using System.Windows.Controls;
using Obvevan.Client.Properties;
using Obvevan.Client.Controls;
namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionItemHeaderOpenControl.xaml
    /// </summary>
    internal partial class ActionItemHeaderOpenControl : ExpandableItemView
    {
        internal ActionItemHeaderOpenControl()
        {
            InitializeComponent();

            // Favorite, priority and done get no help image; only the title gets a third label
            // argument.
            HelpProvider.SetHelp(Properties.Resources.FavoriteFormLabel, Properties.Resources.FavoriteFormText, null, null, favority);
            HelpProvider.SetHelp(Properties.Resources.PriorityFormLabel, Properties.Resources.PriorityFormText, null, null, priority);
            HelpProvider.SetHelp(Properties.Resources.DoneFormLabel, Properties.Resources.DoneFormText, null, null, chkDone);
            HelpProvider.SetHelp(Properties.Resources.TitleFormLabel, Properties.Resources.TitleFormText, Properties.Resources.TitleFormLabel, null, txtTitle);
            
        }
        /// <summary>
        /// Rebinds each control to the new Item; it adds no null check of its own and passes Item
        /// to every binding.
        /// </summary>
        protected override void OnItemChanged()
        {
            ExtensionHelper.UpdateBinding(chkDone, CheckBox.IsCheckedProperty, Item, "Done"); 
            ExtensionHelper.UpdateBinding(txtTitle, TextBox.TextProperty, Item, "Title");
            ExtensionHelper.UpdateBinding(priority, PriorityControl.PriorityProperty, Item, "Priority", System.Windows.Data.BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(state, StateControl.StateProperty, Item, "State");
            ExtensionHelper.UpdateBinding(state, StateControl.ProjectProperty, Item, "Project");
            ExtensionHelper.UpdateBinding(favority, FavoriteControl.CheckedProperty, Item, "DoToday", System.Windows.Data.BindingMode.TwoWay);
        }

        internal override void SetTimerTick(int value)
        {
            // Positive minute counts become the label; zero or negative clears it.
            chkDone.Content = value > 0 ? value.ToString() + Properties.Resources.HeaderActionMinutesLabel : null;
        }
    }
}
