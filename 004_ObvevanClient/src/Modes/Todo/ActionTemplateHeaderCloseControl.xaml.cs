/*
 * Binds an item's title, priority and favorite flag to child controls each time the item changes,
 * and passes its tags to a tag editor.
 */
using System.Windows.Controls;
using Obvevan.Client.Controls;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo
{
    internal partial class ActionTemplateHeaderCloseControl : ExpandableItemView
    {
        internal ActionTemplateHeaderCloseControl()
        {
            InitializeComponent();
        }

        protected override void OnItemChanged()
        {
            var action = Item as IActionTemplate;
            ExtensionHelper.UpdateBinding(txtTitle, TextBlock.TextProperty, Item, "Title");
            ExtensionHelper.UpdateBinding(this.priority, PriorityControl.PriorityProperty, Item, "Priority");
            ExtensionHelper.UpdateBinding(this.favority, FavoriteControl.CheckedProperty, Item, "IsFavorite");
            // Tags come only from IActionTemplate items; any other or null Item sets null.
            this.tagsEditor.SelectedTags = action != null ? action.Tags : null;
        }
    }
}
