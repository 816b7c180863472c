using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionItemHeaderOpenControl.xaml
    /// </summary>
    internal partial class ActionItemHeaderOpenControl : ExpandableItemView
    {
        /// <summary>
        /// Header row of an open task: done box, priority, state with project, favourite flag and
        /// title, each carrying a help text.
        /// </summary>
        internal ActionItemHeaderOpenControl()
        {
            InitializeComponent();
            HelpProvider.SetHelp(Resources2.LocalizedText331(), Resources2.LocalizedText391(), null, null, favority);
            HelpProvider.SetHelp(Resources2.LocalizedText349(), Resources2.LocalizedText394(), null, null, priority);
            HelpProvider.SetHelp(Resources2.LocalizedText315(), Resources2.LocalizedText387(), null, null, chkDone);
            HelpProvider.SetHelp(Resources2.LocalizedText009(), Resources2.LocalizedText058(), Resources2.LocalizedText009(), null, txtTitle);
        }

        /// <summary>
        /// Bindings are rebuilt on every item change so a reused row follows its new task; priority
        /// and favourite write back, the others use the helper's default mode.
        /// </summary>
        protected override void OnItemChanged()
        {
            ExtensionHelper.UpdateBinding(chkDone, ToggleButton.IsCheckedProperty, Item, SelectableItem.DonePropertyName);
            ExtensionHelper.UpdateBinding(txtTitle, TextBox.TextProperty, Item, "Title");
            ExtensionHelper.UpdateBinding(priority, PriorityControl.PriorityProperty, Item, "Priority", BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(state, StateControl.StateProperty, Item, "ActionState");
            ExtensionHelper.UpdateBinding(state, StateControl.ProjectProperty, Item, "ProjectName");
            ExtensionHelper.UpdateBinding(favority, FavoriteControl.CheckedProperty, Item, "Favorite", BindingMode.TwoWay);
        }

        /// <summary>
        /// Shows the seconds left before a finished task leaves the list, e.g. 3 gives "3s"; zero
        /// or less clears the label.
        /// </summary>
        internal override void SetTimerTick(int value)
        {
            chkDone.Content = value > 0 ? value + "s" : null;
        }
    }
}
