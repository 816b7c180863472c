using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Input;
using Microsoft.Win32;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Handlers;
using Obvevan.Core.Poco;
using System.Windows.Media.Imaging;



namespace Obvevan.Client.Modes.Users
{
	/// <summary>
	/// Interaction logic for UserItemDetailControl.xaml
	/// </summary>
	internal partial class UserItemDetailControl : ExpandableItemView
	{
		/// <summary>
		/// Loaded once and shared by every instance as the placeholder when a contact has no usable
		/// photo.
		/// </summary>
		static private readonly BitmapSource imageUnknown = ExtensionHelper.LoadBitmap("\\users-unknown16x16.png");

		private ObservableCollection<ITag> tags;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserItemDetailControl"/> class.
		/// </summary>
		public UserItemDetailControl()
		{
			// Set before InitializeComponent so stored references are the default; a host that
			// turns it off gets the picked image only through SelectedImage.
			this.CreateReferenceForContactImage = true;

			this.InitializeComponent();

			// tooltips
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Image, LocalString.UserControlHintDescription_Image, null, null, this.imageUser);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Company, LocalString.UserControlHintDescription_Company, LocalString.UserControlHintKey_Company, this.imageCompany, this.txtCompany);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Mobile, LocalString.UserControlHintDescription_Mobile, LocalString.UserControlHintKey_Mobile, this.imageMobile, this.txtMobile);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Business, LocalString.UserControlHintDescription_Business, LocalString.UserControlHintKey_Business, this.imageBusiness, this.txtBusiness);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Private, LocalString.UserControlHintDescription_Private, LocalString.UserControlHintKey_Private, this.imagePrivate, this.txtPrivate);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_BusinessFax, LocalString.UserControlHintDescription_BusinessFax, LocalString.UserControlHintKey_BusinessFax, this.imageBusinessFax, this.txtBusinessFax);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_PrivateFax, LocalString.UserControlHintDescription_PrivateFax, LocalString.UserControlHintKey_PrivateFax, this.imagePrivateFax, this.txtPrivateFax);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Tags, LocalString.UserControlHintDescription_Tags, null, this.imageTags, this.tagsEditor);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_LastContact, LocalString.UserControlHintDescription_LastContact, null, this.imageLastContact, this.datePickerLastContact);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Mail, LocalString.UserControlHintDescription_Mail, null, this.imageMail1, this.txtMail1);
		}

		/// <summary>
		/// Gets or sets the communicator.
		/// </summary>
		public new Communicator Communicator { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether [create reference for contact image].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [create reference for contact image]; otherwise, <c>false</c>.
		/// </value>
		public bool CreateReferenceForContactImage { get; set; }

		/// <summary>
		/// Gets or sets the selected image.
		/// </summary>
		/// <value>The selected image.</value>
		public byte[] SelectedImage { get; set; }



		/// <summary>
		/// Rebinds every field to the new Item; when Item is not an IContact, tags become null and
		/// the photo is cleared.
		/// </summary>
		protected override void OnItemChanged()
		{
			base.OnItemChanged();

			// detail box
			this.txtMobile.UpdateBinding(TextBox.TextProperty, Item, "MobilePhone");
			this.txtBusiness.UpdateBinding(TextBox.TextProperty, Item, "BusinessPhone");
			this.txtPrivate.UpdateBinding(TextBox.TextProperty, Item, "PrivatePhone");
			this.txtMail1.UpdateBinding(MailsControl.MailsProperty, Item, "EMails");
			this.txtCompany.UpdateBinding(TextBox.TextProperty, Item, "Company");
			this.txtPrivateFax.UpdateBinding(TextBox.TextProperty, Item, "PrivateFax");
			this.txtBusinessFax.UpdateBinding(TextBox.TextProperty, Item, "BusinessFax");
			this.datePickerLastContact.UpdateBinding(Microsoft.Windows.Controls.DatePicker.SelectedDateProperty, Item, "LastContact", BindingMode.TwoWay);

			IContact user = Item as IContact;

			// Null clears the editor when the item is not a contact.
			this.tagsEditor.SelectedTags = user == null ? null : user.Tags;

			this.RefreshImage(user);
		}

		/// <summary>
		/// Shows the photo for the contact. Only in reference mode is the photo read from storage:
		/// no contact shows nothing, and a contact without stored, decodable image data shows the
		/// placeholder. Outside reference mode the current image is kept, so a photo picked in this
		/// view survives a rebind; the placeholder fills in only when nothing is shown yet.
		/// </summary>
		private void RefreshImage(IContact user)
		{
			if (this.CreateReferenceForContactImage)
			{
				if (user != null)
				{
					if (user.ImageRaw != null)
					{
						// A reference without a data key has no stored bytes to fetch.
						if (user.ImageRaw.DataKey.HasValue)
						{
							ReferenceData r = this.Communicator.Core.GetReferenceData(user.ImageRaw);
							if (r.Data != null)
							{
								try
								{
									using (MemoryStream btmStream = new MemoryStream(r.Data, false))
									{
										// Stored photos are always read as JPEG, because the
										// picker stores either an original JPEG or a JPEG
										// re-encoding. Data in another format fails to decode and
										// falls back to the placeholder below.
										var decoder = new JpegBitmapDecoder(btmStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
										var bitmapImage = decoder.Frames[0];

										btmStream.Close();

										this.imageUser.Source = bitmapImage;
									}
								}
								catch (Exception)
								{
									// Any decode failure shows the placeholder instead of leaving
									// the previous contact's photo.
									this.imageUser.Source = imageUnknown;
								}
							}
							else
							{
								this.imageUser.Source = imageUnknown;
							}
						}
						else
						{
							this.imageUser.Source = imageUnknown;
						}
					}
					else
					{
						this.imageUser.Source = imageUnknown;
					}
				}
				else
				{
					// No contact shows an empty image, not the placeholder.
					this.imageUser.Source = null;
				}
			}
			else
			{
				if (this.imageUser.Source == null)
				{
					this.imageUser.Source = imageUnknown;
				}
			}
		}

		/// <summary>
		/// Sets the tags.
		/// </summary>
		internal ObservableCollection<ITag> Tags
		{
			set
			{
				this.tags = value;
				this.tagsEditor.Tags = this.tags;
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Clears Item, tags and communicator before the base dispose so the view drops its
			// references to them.
			this.Item = null;
			this.Tags = null;
			this.Communicator = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Handles the MouseLeftButtonUp event of the imageUser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void ImageUserMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Lets the user pick a photo, shrinks it to at most 120 wide, and either stores it as
			// the contact's reference data or keeps it in SelectedImage.
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.CheckFileExists = true;
			openFileDialog.Multiselect = false;
			openFileDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|All files (*.*)|*.*";
			if(openFileDialog.ShowDialog() == true)
			{
				byte[] imageData = File.ReadAllBytes(openFileDialog.FileName);

				// check content
				IContact user = Item as IContact;
				// The file is read even when the item is no contact, but is then discarded.
				if (user != null)
				{
					using (MemoryStream btmStream = new MemoryStream(imageData,false))
					{
						// check size
						BitmapDecoder decoder;
						BitmapFrame image1;
						try
						{
							decoder = BitmapDecoder.Create(btmStream, BitmapCreateOptions.PreservePixelFormat,
																	BitmapCacheOption.OnLoad);

							// Only the first frame is used, so an animated GIF keeps only its first
							// frame.
							image1 = decoder.Frames[0];
						}
						catch (Exception)
						{
							// A file that is no readable image leaves the photo as it is.
							return;
						}
						// Width is in device-independent units, not pixels, so the limit follows
						// the image's DPI.
						if (image1.Width > 120) // max size
						{
							// width must be, and is used for all
							double desiredWidth = 120;
							// One factor for both axes keeps the aspect ratio: a 480 by 360 image
							// gives 120 / 480 = 0.25 and becomes 120 by 90.
							double scaleFactor = desiredWidth / image1.Width;

							var transformedBmp = new TransformedBitmap(image1, new ScaleTransform(scaleFactor, scaleFactor));
							image1 = BitmapFrame.Create(transformedBmp);

							// A resized image is always re-encoded as JPEG, whatever its source
							// format.
							imageData = ConvertImageToByteArray(image1);
						}
						else if (!(decoder is JpegBitmapDecoder))
						{
							// Narrow non-JPEG images are converted so the stored data always
							// decodes as JPEG in RefreshImage; narrow JPEGs keep their original
							// bytes.
							imageData = ConvertImageToByteArray(image1);
						}

						if (this.CreateReferenceForContactImage)
						{
							if (user.ImageRaw == null)
							{
								// First photo for this contact: a new image reference is created
								// and its data stored before it is assigned to the contact.
								Obvevan.Core.Poco.Reference r = new Obvevan.Core.Poco.Reference();
								r.Type = ReferenceType.Copy;
								r.Source = ReferenceSource.Image;
								r.Date = DateTime.Now;

								this.Communicator.Core.SetReferenceData(r, imageData);
								user.ImageRaw = r;
							}
							else
							{
								this.Communicator.Core.SetReferenceData(user.ImageRaw, imageData);
								// The reference object stays the same here, so the view is redrawn
								// explicitly.
								this.RefreshImage(user);
							}
						}
						else
						{
							// Outside reference mode nothing is stored; the caller reads the bytes
							// from SelectedImage.
							this.SelectedImage = imageData;
							this.imageUser.Source = image1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts the image to byte array.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <returns></returns>
		private static byte[] ConvertImageToByteArray(BitmapFrame image)
		{
			// Encodes one frame as JPEG and returns the bytes.
			JpegBitmapEncoder encoder = new JpegBitmapEncoder();
			encoder.Frames.Add(image);

			byte[] data;
			using (MemoryStream stream = new MemoryStream())
			{
				encoder.Save(stream);

				// Save leaves the position at the end; without the rewind Read would return no
				// data.
				stream.Seek(0, SeekOrigin.Begin);
				data = new byte[stream.Length];
				stream.Read(data, 0, (int)stream.Length);
			}

			return data;
		}
	}


	/// <summary>
	/// Represents the user header detail control view.
	/// </summary>
	internal partial class UserItemHeaderOpenControl : ExpandableItemView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UserItemHeaderOpenControl"/> class.
		/// </summary>
		internal UserItemHeaderOpenControl()
		{
			this.InitializeComponent();

			// tooltips
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Favorite, LocalString.UserControlHintDescription_Favorite, null, null, this.favority);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Priority, LocalString.UserControlHintDescription_Priority, null, null, this.priority);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Firstname, LocalString.UserControlHintDescription_Firstname, LocalString.UserControlHintKey_Firstname, null, this.txtFirstname);
			HelpProvider.SetHelp(LocalString.UserControlHintKey_Lastname, LocalString.UserControlHintDescription_Lastname, LocalString.UserControlHintKey_Lastname, null, this.txtLastname);
		}


		/// <summary>
		/// Priority and favorite bind two-way so header edits write back to the contact.
		/// </summary>
		protected override void OnItemChanged()
		{
			base.OnItemChanged();
			
			this.txtLastname.UpdateBinding(TextBox.TextProperty, this.Item, "Lastname");
			this.txtFirstname.UpdateBinding(TextBox.TextProperty, this.Item, "Firstname");
			this.priority.UpdateBinding(PriorityControl.PriorityProperty, this.Item, "Priority", BindingMode.TwoWay);
			this.state.UpdateBinding(UserTypeControl.TypeProperty, this.Item, "Type");
			this.favority.UpdateBinding(FavoriteControl.CheckedProperty, this.Item, "ContactRequired", BindingMode.TwoWay);
		}
	}


    /// <summary>
    /// Interaction logic for UserListView.xaml
    /// </summary>
	internal partial class UserListView : ModeControl
	{
		/// <summary>
		/// While false, RefreshUsers empties the list instead of loading contacts, so an inactive
		/// view holds no item controls.
		/// </summary>
		private bool listActivated = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserListView"/> class.
		/// </summary>
        public UserListView()
        {
            this.InitializeComponent();

			// register drag drop manager
			new DragDropManager<ListBox, ExpandableItem>(this.listView1);
        }

		/// <summary>
		/// Called when [communicator changing].
		/// </summary>
		protected override internal void OnCommunicatorChanging()
		{
			// Handlers come off the old communicator before it is replaced, so events from it no
			// longer refresh this list and handlers are not attached twice.
			base.OnCommunicatorChanging();

			// detach events
			if (this.Communicator != null)
			{
				this.Communicator.UserAdded -= this.OnUserAdded;
				this.Communicator.UserChanged -= this.OnUserChanged;
				this.Communicator.UserDeleted -= this.OnUserDeleted;
				this.Communicator.SelectedUserViewModeChanged -= this.OnSelectedUserViewModeChanged;
				this.Communicator.Locked -= this.OnLocked;
				this.Communicator.AfterSync -= this.OnAfterSync;
			}
		}

		/// <summary>
		/// Called when [communicator changed].
		/// </summary>
		protected override internal void OnCommunicatorChanged()
		{
			base.OnCommunicatorChanged();

			// attach events
			if (this.Communicator != null)
			{
				this.Communicator.UserAdded += this.OnUserAdded;
				this.Communicator.UserChanged += this.OnUserChanged;
				this.Communicator.UserDeleted += this.OnUserDeleted;
				this.Communicator.SelectedUserViewModeChanged += this.OnSelectedUserViewModeChanged;
				this.Communicator.Locked += this.OnLocked;
				this.Communicator.AfterSync += this.OnAfterSync;
			}

			// Reloads right away so the list matches the new communicator, or empties it when
			// there is none.
			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [after sync].
		/// </summary>
		private void OnAfterSync()
		{
			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [locked].
		/// </summary>
		private void OnLocked()
		{
			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [user changed].
		/// </summary>
		/// <param name="user">The changed user.</param>
		/// <param name="fieldname">The name of the changed field.</param>
		private void OnUserChanged(IContact user, string fieldname)
		{
			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [selected user view mode changed].
		/// </summary>
		private void OnSelectedUserViewModeChanged()
		{
			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [user deleted].
		/// </summary>
		/// <param name="user">The deleted user.</param>
		private void OnUserDeleted(IContact user)
		{
			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [user added].
		/// </summary>
		/// <param name="user">The added user.</param>
		private void OnUserAdded(IContact user)
		{
			this.RefreshUsers();

			// repeat the bringintoview bei finding the item
			if (this.Communicator != null && !this.Communicator.IsSyncActive)
			{
				foreach (UserItemControl item in this.listView1.Items)
				{
					if (item.Item == user)
					{
						this.listView1.ScrollIntoView(item);
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the users.
		/// </summary>
		private void RefreshUsers()
		{
			// Skipped while a sync runs or when no action filter is set; AfterSync triggers the
			// rebuild once the sync is over. With no communicator the list is still cleared.
			if (this.Communicator == null ||
				(!this.Communicator.IsSyncActive && this.Communicator.SelectedActionFilter != null))
			{
				this.listView1.BeginInit();

				// Each old item control is disposed before the list is cleared, so it releases its
				// item before it is dropped.
				foreach (ExpandableItem item in this.listView1.Items)
				{
					item.Dispose();
				}
				this.listView1.Items.Clear();

				// A locked or inactive view stays empty.
				if (this.Communicator != null && !this.Communicator.IsLocked && listActivated)
				{
					IEnumerable<IItemBase> filteredItems = this.Communicator.GetFilteredUsers();

					foreach (IItemBase contact in filteredItems)
					{
						this.listView1.Items.Add(new UserItemControl(this.Communicator, contact));
					}
				}

				this.listView1.EndInit();
			}
		}

		/// <summary>
		/// Called when [view activeted].
		/// </summary>
		internal override void OnViewActiveted()
		{
			base.OnViewActiveted();

			this.listActivated = true;

			this.RefreshUsers();
		}

		/// <summary>
		/// Called when [view deactivated].
		/// </summary>
		internal override void OnViewDeactivated()
		{
			base.OnViewDeactivated();

			this.listActivated = false;

			this.RefreshUsers();
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.UIElement.KeyDown"/> routed event.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Selection is copied first: RemoveUser can raise UserDeleted, which rebuilds the list
			// and would change SelectedItems during the loop.
			ArrayList items = new ArrayList(this.listView1.SelectedItems);

			foreach (UserItemControl item in items)
			{
				IContact user = item.Item as IContact;
				if (user != null)
				{
					switch (e.Key)
					{
						case Key.D1:
							// Exact comparison, so Ctrl with Shift or Alt does not change
							// priority.
							if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
							{
								user.Priority = Obvevan.Addins.Sdk.ActionPriorityType.Low;
								item.UpdateValues();
							}
							break;
						case Key.D2:
							if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
							{
								user.Priority = Obvevan.Addins.Sdk.ActionPriorityType.Normal;
								item.UpdateValues();
							}
							break;
						case Key.D3:
							if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
							{
								user.Priority = Obvevan.Addins.Sdk.ActionPriorityType.High;
								item.UpdateValues();
							}
							break;
						case Key.D4:
							if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
							{
								user.Priority = Obvevan.Addins.Sdk.ActionPriorityType.Urgent;
								item.UpdateValues();
							}
							break;
						case Key.Delete:
							// Delete removes every selected contact, with no confirmation here.
							this.Communicator.TorlaLin.RemoveUser(user);
							break;

					}
				}
			}



			// Return acts only on the focused item, not on the whole selection.
			UserItemControl i = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as UserItemControl;
			if (i != null)
			{
				switch (e.Key)
				{
					case Key.Return:
						// toggle focused item
						i.IsExpanded = !i.IsExpanded;

						break;
				}
			}

			base.OnKeyDown(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.UIElement.PreviewKeyDown"/> routed event.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			// Handled in the preview phase so Space is caught before the focused child control
			// gets it; it is not marked handled and still passes on.
			UserItemControl i = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as UserItemControl;
			if (i != null)
			{
				IContact user = i.Item as IContact;
				if (user != null)
				{
					switch (e.Key)
					{
						case Key.Space:
							// Space only acts on contacts flagged as needing contact: it clears
							// the flag and records today's date without time.
							if (user.ContactRequired)
							{
								user.ContactRequired = false;
								user.LastContact = DateTime.Today;

								i.UpdateValues();
							}
							break;
					}
				}
			}

			base.OnPreviewKeyDown(e);
		}



		/// <summary>
		/// Redraws the selected items after their contacts were changed elsewhere.
		/// </summary>
		internal void RefreshSelectedItems()
		{
			foreach (UserItemControl item in this.listView1.SelectedItems)
			{
				item.UpdateValues();
			}
		}


		/// <summary>
		/// Handles the SelectionChanged event of the listView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void ListView1SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Hands the selected contacts, not their controls, to the mode; ModeBase must be a
			// UserMode or the cast throws.
			List<IItemBase> selectedItems = new List<IItemBase>();

			foreach (ExpandableItem item in this.listView1.SelectedItems)
			{
				selectedItems.Add(item.Item);
			}

			{
				UserMode userMode = (UserMode)this.ModeBase;
				userMode.SelectedItems = selectedItems;
			}
		}
	}

	/// <summary>
	/// Shows a 16 by 16 icon for the contact's type.
	/// </summary>
	public class UserTypeControl : Image
	{
		static private readonly BitmapSource imageBusiness = ExtensionHelper.LoadBitmap("\\users-business16x16.png");
		static private readonly BitmapSource imagePrivate = ExtensionHelper.LoadBitmap("\\users-private16x16.png");
		static private readonly BitmapSource imageFriend = ExtensionHelper.LoadBitmap("\\users-friend16x16.png");


		/// <summary>
		/// Identifies the type property.
		/// </summary>
		public static readonly DependencyProperty TypeProperty =
			DependencyProperty.Register("Type", typeof(UserType), typeof(UserTypeControl), new PropertyMetadata(UserType.Other, OnTypePropertyChanged));

		/// <summary>
		/// Initializes a new instance of the <see cref="UserTypeControl"/> class.
		/// </summary>
		public UserTypeControl()
		{
			this.Width = 16;
			this.Height = 16;

			// Sets the image at construction, because the change callback does not run for the
			// default value Other.
			this.UpdateType();
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public UserType Type
		{
			get
			{
				return (UserType)this.GetValue(TypeProperty);
			}
			set
			{
				this.SetValue(TypeProperty, value);
			}
		}



		/// <summary>
		/// Called when [type property changed].
		/// </summary>
		/// <param name="d">The dependency object.</param>
		/// <param name="e">The instance containing the event data.</param>
		private static void OnTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((UserTypeControl)d).UpdateType();
		}

		/// <summary>
		/// Updates the image for the type.
		/// </summary>
		private void UpdateType()
		{
			switch(this.Type)
			{
				case UserType.Private:
					this.Source = imagePrivate;

					break;
				case UserType.Business:
					this.Source = imageBusiness;
					
					break;
				// Other and PrivateAndBusiness show the friend icon.
				default:
					this.Source = imageFriend;

					break;
			}
		}
	}
}
