/*
 * Header view for a user item that, whenever its item changes, binds its type, name, priority,
 * favorite and tag controls to that item.
 */
namespace Obvevan.Client.Modes.Users
{
	using System.Windows.Markup;

	using Obvevan.Client.Controls;

	/// <summary>
	/// Interaction logic for UserItemHeaderCloseControl.xaml
	/// </summary>
	internal partial class UserItemHeaderCloseControl : ExpandableItemView
	{
		#region Constructors and Destructors

		internal UserItemHeaderCloseControl()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Methods

		protected override void OnItemChanged()
		{
			base.OnItemChanged();

			this.state.UpdateBinding(UserTypeControl.TypeProperty, this.Item, "Type");
			this.txtName.UpdateBinding(System.Windows.Controls.TextBlock.TextProperty, this.Item, "Fullname");
			// Only this binding is two-way, so a priority changed in the control is written back
			// to the item's Priority.
			this.priority.UpdateBinding(PriorityControl.PriorityProperty, this.Item, "Priority", System.Windows.Data.BindingMode.TwoWay);
			this.favority.UpdateBinding(FavoriteControl.CheckedProperty, this.Item, "ContactRequired");
			// Items that are not contacts leave the tags editor with null tags.
			var contact = this.Item as Obvevan.Addins.Sdk.IContact;
			this.tagsEditor.SelectedTags = contact != null ? contact.Tags : null;
		}

		#endregion
	}
}
