/*
 * Fills the interface settings page with localized labels, enum-based combo boxes, three language
 * names and one tray icon image per TrayIconType. OnCommunicatorChanged binds every control to the
 * global settings object rather than to the communicator. The tray icon box is the exception: it
 * has no binding, so it is selected by hand and written back through TrayIconChanged. Its
 * selection handler is detached while the current icon is being selected, so the initial selection
 * does not write back.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Settings
{
	internal partial class InterfaceView
	{
		public InterfaceView()
		{
			InitializeComponent();
			this.txtLanguage.Text = Strings.language;
			this.chkHideObvevanWhenLocked.Content = Strings.test2;
			this.chkShowQuickWindowOnSingleClick.Content = Strings.config_TrayIconWithMainWindow;
			this.chkShowObvevanOnStartup.Content = Strings.config_StartObvevanOnStartup;
			this.chkSelectDoTodayOnUnlock.Content = Strings.select_Do_Today_on_Unlock;
			this.txtTheme.Text = Strings.Theme;
			this.chkMinimizeOnClose.Content = Strings.minimizeOnClose;
			this.chkHotkey.Content = Strings.globalHotkeyEnable;
			this.txtScaling.Text = Strings.scaling;
			this.chkHotkey.Content = Strings.globalHotkeyText;
			this.txtTrayIcon.Text = Strings.TrayIcon;


			// The hotkey boxes get the extra false argument, and the same false is passed to the
			// EnumConverter on their bindings, so the filled items and the conversion agree.
			EnumConverter.FillComboBox(this.cobScaling, typeof(ScalingType));
			EnumConverter.FillComboBox(this.cobTheme, typeof(ThemeType));
			EnumConverter.FillComboBox(this.cobHotkeyFirst, typeof(HotkeySys), false);
			EnumConverter.FillComboBox(this.cobHotkeySecond, typeof(Hotkey), false);

			// These plain strings are the items that the Language setting is bound to as
			// SelectedItem. A stored language is shown only if it equals one of them.
			this.cobLanguage.Items.Add("English");
			this.cobLanguage.Items.Add("Deutsch");
			this.cobLanguage.Items.Add("Svenska");

			this.cobTrayIcon.HorizontalContentAlignment = HorizontalAlignment.Right;
			foreach (TrayIconType type in System.Enum.GetValues(typeof(TrayIconType)))
			{
				var image = new Image();
				image.Tag = type;
				image.Stretch = Stretch.None;
				image.Stretch = Stretch.None;
				// The resource name is built from the enum member name, so a member X loads
				// "<assembly>.Resources.images.X.ico".
				using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"{App.AssemblyName}.Resources.images.{type}.ico"))
				{
					// If no resource exists, the image stays without a source but is still added,
					// so every enum value keeps an entry in the box.
					if (stream != null)
						image.Source = BitmapFrame.Create(stream);
				}
				this.cobTrayIcon.Items.Add(image);
			}
		}

		protected internal override void OnCommunicatorChanged()
		{
			// The handler is detached first so that selecting the stored icon below does not call
			// TrayIconChanged. The matching attach at the end keeps the handler from being added
			// twice over repeated calls.
			this.cobTrayIcon.SelectionChanged -= this.TrayIconChanged;

			base.OnCommunicatorChanged();

			Obvevan.Core.Poco.Settings settings = ManagerCore.Settings;
			this.chkHideObvevanWhenLocked.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "HideObvevanWhenLocked");
			this.chkShowQuickWindowOnSingleClick.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "ShowQuickWindowOnSingleClick");
			this.chkShowObvevanOnStartup.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "ShowObvevanOnStartup");
			this.chkSelectDoTodayOnUnlock.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "SelectDoTodayOnUnlock");
			this.chkMinimizeOnClose.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "MinimizeOnClose");
			this.cobLanguage.UpdateBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, settings, "Language", mode: BindingMode.TwoWay);
			this.cobScaling.UpdateBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, settings, "DisplayScaling", mode: BindingMode.TwoWay, converter: new EnumConverter());
			this.cobTheme.UpdateBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, settings, "Theme", mode: BindingMode.TwoWay, converter: new EnumConverter());
			this.chkHotkey.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "GlobalHotkeyEnable");
			this.cobHotkeyFirst.UpdateBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, settings, "GlobalHotkeySys", mode: BindingMode.TwoWay, converter: new EnumConverter(false));
			this.cobHotkeySecond.UpdateBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, settings, "GlobalHotkey", mode: BindingMode.TwoWay, converter: new EnumConverter(false));


			// Tag holds the boxed TrayIconType, and Equals compares it by value with the setting.
			// If nothing matches, the previous selection is kept.
			foreach (Image image in this.cobTrayIcon.Items)
			{
				if (image.Tag.Equals(settings.TrayIcon))
					this.cobTrayIcon.SelectedItem = image;
			}
			this.cobTrayIcon.SelectionChanged += this.TrayIconChanged;
		}

		private void TrayIconChanged(object sender, SelectionChangedEventArgs e)
		{
			// The type check skips a cleared selection, so the setting is written only when an
			// image is chosen.
			if (this.cobTrayIcon.SelectedItem is Image image)
				ManagerCore.Settings.TrayIcon = (TrayIconType)image.Tag;
		}
	}
}
