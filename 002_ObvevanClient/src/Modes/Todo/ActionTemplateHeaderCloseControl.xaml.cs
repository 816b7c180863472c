/*
 * Read-only header for an action template. On each item change it rebinds the title, priority and
 * DoToday flag to Item and passes the template's tags to the tag editor.
 */
using System.Windows.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionTemplateHeaderCloseControl.xaml
    /// </summary>
    partial class ActionTemplateHeaderCloseControl
    {
        internal ActionTemplateHeaderCloseControl()
        {
            InitializeComponent();
        }

        protected override void OnItemChanged()
        {
            IActionTemplate template = Item as IActionTemplate;
            ExtensionHelper.UpdateBinding(txtTitle, TextBlock.TextProperty, Item, "Title");
            ExtensionHelper.UpdateBinding(priority, PriorityControl.PriorityProperty, Item, "Priority");
            ExtensionHelper.UpdateBinding(favority, FavoriteControl.CheckedProperty, Item, "DoToday");
            // Tags are set directly rather than bound, and are cleared to null when Item is not an
            // IActionTemplate.
            tagsEditor.SelectedTags = template != null ? template.Tags : null;
        }
    }
}
