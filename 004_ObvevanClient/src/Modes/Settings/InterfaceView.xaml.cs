/*
 * Settings page for interface options. The constructor fills labels with localized text, fills the
 * combo boxes from enum values and a fixed language list, and builds one 16-pixel image item per
 * tray icon type, tagged with its enum value. When the communicator changes, the controls are
 * bound to properties of the shared ManagerCore.Settings object and the stored tray icon is
 * preselected. The tray selection handler is attached only after that, so later writes to the
 * setting come from the user's own choices.
 */
namespace Obvevan.Client.Modes.Settings {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Media.Imaging;

  using Obvevan.Client.Controls;
  using Obvevan.Core;
  using Obvevan.Core.Poco;

  /// <summary>
  /// Interaktionslogik für InterfaceView.xaml
  /// </summary>
  partial class InterfaceView : ModeControl {
    public InterfaceView() {
      this.InitializeComponent();

      this.txtLanguage.Text = Resources2.LocalizedText232();
      this.chkHideObvevanWhenLocked.Content = Resources2.LocalizedText231();
      this.chkShowQuickWindowOnSingleClick.Content = Resources2.LocalizedText237();
      this.chkShowObvevanOnStartup.Content = Resources2.LocalizedText238();
      this.chkSelectDoTodayOnUnlock.Content = Resources2.LocalizedText236();
      this.txtTheme.Text = Resources2.LocalizedText239();

      this.chkMinimizeOnClose.Content = Resources2.LocalizedText233();
      this.chkHotkey.Content = Resources2.LocalizedText230();
      this.txtScaling.Text = Resources2.LocalizedText235();
      this.chkHotkey.Content = Resources2.LocalizedText234();

      this.txtTrayIcon.Text = Resources2.LocalizedText241();

      EnumConverter.FillComboBox(this.cobScaling, typeof(ScalingType));
      EnumConverter.FillComboBox(this.cobTheme, typeof(ThemeType));
      // The false argument used for both hotkey combo boxes matches the new EnumConverter(false)
      // used in their bindings, so keep the fill call and the converter in step if either changes.
      EnumConverter.FillComboBox(this.cobHotkeyFirst, typeof(HotkeySys), false);
      EnumConverter.FillComboBox(this.cobHotkeySecond, typeof(Hotkey), false);

      // These items are plain strings and the Language binding uses no converter, so a stored
      // Language value shows as selected only when it equals one of these strings, e.g. "en-US".
      this.cobLanguage.Items.Add("[ none ]");
      this.cobLanguage.Items.Add("de-DE");
      this.cobLanguage.Items.Add("en-US");

      this.cobTrayIcon.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;

      // Each Image keeps its enum value in Tag. OnCommunicatorChanged reads that Tag to preselect
      // the stored icon, and TrayIconChanged casts it back to write the setting.
      foreach (TrayIconType st in Enum.GetValues(typeof(TrayIconType))) {
        var item = new Image();
        item.Tag = st;
        item.Margin = new Thickness(0, 1, 4, 1);

        var bmp = ObvevanApplication.GetTrayIcon(16, st);
        IntPtr hBitmap = bmp.GetHbitmap();
        // Converts the GDI bitmap from GetTrayIcon into a WPF source at 16 by 16 for display in
        // the combo box. The source keeps its own copy, so the handle and the bitmap are freed.
        item.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
          hBitmap,
          IntPtr.Zero,
          Int32Rect.Empty,
          BitmapSizeOptions.FromWidthAndHeight(16, 16));
        // GetHbitmap makes a new GDI object on every call, so each handle must be deleted here or
        // one object per icon type would leak every time this view is built.
        DeleteObject(hBitmap);
        bmp.Dispose();

        this.cobTrayIcon.Items.Add(item);
      }
    }

    /// <summary> The communicator changed.</summary>
    protected internal override void OnCommunicatorChanged() {
      // Detaching first keeps the programmatic selection below from raising TrayIconChanged and
      // writing the same value back. It also stops the handler being added twice when the
      // communicator changes again.
      this.cobTrayIcon.SelectionChanged -= this.TrayIconChanged;
      base.OnCommunicatorChanged();

      var setting = ManagerCore.Settings;

      this.chkHideObvevanWhenLocked.UpdateBinding(ToggleButton.IsCheckedProperty, setting, "HideWhenLocked");
      this.chkShowQuickWindowOnSingleClick.UpdateBinding(ToggleButton.IsCheckedProperty, setting, "ShowQuickWindowOnSingleClick");
      this.chkShowObvevanOnStartup.UpdateBinding(ToggleButton.IsCheckedProperty, setting, "ShowApplicationOnStartup");
      this.chkSelectDoTodayOnUnlock.UpdateBinding(ToggleButton.IsCheckedProperty, setting, "TodoTodayOnUnlock");
      this.chkMinimizeOnClose.UpdateBinding(ToggleButton.IsCheckedProperty, setting, "ShowMinimizedOnClose");

      this.cobLanguage.UpdateBinding(Selector.SelectedItemProperty, setting, "Language", BindingMode.TwoWay);
      this.cobScaling.UpdateBinding(Selector.SelectedItemProperty, setting, "Scaling", BindingMode.TwoWay, new EnumConverter());
      this.cobTheme.UpdateBinding(Selector.SelectedItemProperty, setting, "Theme", BindingMode.TwoWay, new EnumConverter());
      this.chkHotkey.UpdateBinding(ToggleButton.IsCheckedProperty, setting, "GlobalHotkeyGrabEnabled");
      this.cobHotkeyFirst.UpdateBinding(Selector.SelectedItemProperty, setting, "GlobalHotkeyGrabFirst", BindingMode.TwoWay, new EnumConverter(false));
      this.cobHotkeySecond.UpdateBinding(Selector.SelectedItemProperty, setting, "GlobalHotkeyGrabSecond", BindingMode.TwoWay, new EnumConverter(false));

      // Tag holds a boxed TrayIconType, so Equals matches the item whose value equals
      // setting.TrayIcon. If no item matches, the current selection is left unchanged.
      foreach (Image item in this.cobTrayIcon.Items) {
        if (item.Tag.Equals(setting.TrayIcon)) {
          this.cobTrayIcon.SelectedItem = item;
        }
      }

      this.cobTrayIcon.SelectionChanged += TrayIconChanged;
    }

    private void TrayIconChanged(object sender, SelectionChangedEventArgs e) {
      // The as cast yields null when the selection is cleared, and in that case the setting keeps
      // its old value.
      Image active = this.cobTrayIcon.SelectedItem as Image;

      if (active != null) {
        ManagerCore.Settings.TrayIcon = (TrayIconType)active.Tag;
      }
    }

    [System.Runtime.InteropServices.DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);
  }
}
