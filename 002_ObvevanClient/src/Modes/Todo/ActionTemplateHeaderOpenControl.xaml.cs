/*
 * Editable header for an action template. The constructor links help resources to the favourite,
 * priority and title inputs. Each item change rebinds the title box, priority and DoToday flag to
 * the new Item.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Obvevan.Client.Controls;
using T = Obvevan.Client.Properties.Resources;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionTemplateHeaderOpenControl.xaml
    /// </summary>
    partial class ActionTemplateHeaderOpenControl
    {
        public ActionTemplateHeaderOpenControl()
        {
            InitializeComponent();
            HelpProvider.SetHelp(T.Favorite, T.ActionTemplateFavorite, null, null, favority);
            HelpProvider.SetHelp(T.Priority, T.ActionTemplatePriority, null, null, priority);
            HelpProvider.SetHelp(T.Title1, T.ActionTemplateTitle, T.Title1, null, txtTitle);
        }

        protected override void OnItemChanged()
        {
            ExtensionHelper.UpdateBinding(txtTitle, TextBox.TextProperty, Item, "Title");
            // Priority is bound with an explicit TwoWay mode, so changes made in the priority
            // control are written back to the template.
            ExtensionHelper.UpdateBinding(priority, PriorityControl.PriorityProperty, Item, "Priority", BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(favority, FavoriteControl.CheckedProperty, Item, "DoToday");
        }
    }
}
