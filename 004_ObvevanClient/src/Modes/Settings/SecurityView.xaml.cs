/*
 * Security settings page. LockOnIdleTime serves as both switch and value: zero or less means off,
 * and a positive number is the idle time. The check, uncheck and text handlers all write that
 * setting and then resync the checkbox and text box through UpdateIdleControls. The encryption
 * checkbox is bound to the default synchronizer's settings, and checking it starts the wizard.
 */
namespace Obvevan.Client.Modes.Settings {
  using System.Windows;

  using Obvevan.Client.Controls;
  using Obvevan.Core;

  /// <summary>
  /// Interaktionslogik für SecurityView.xaml
  /// </summary>
  partial class SecurityView : ModeControl {
    public SecurityView() {
      this.InitializeComponent();

      this.chkLockObvevanWhenSystemLock.Content = Resources2.LocalizedText245();
      this.chkUnlockObvevanOnStartup.Content = Resources2.LocalizedText247();
      this.chkEnableEncryption.Content = Resources2.LocalizedText243();
      this.chkLockOnIdle.Content = Resources2.LocalizedText244();

      this.UpdateIdleControls();
    }

    private void UpdateIdleControls() {
      // Worked cases: a value of 0 gives an unchecked box, the text "0" and a disabled text box. A
      // value of 5 gives a checked box, the text "5" and an enabled text box.
      this.chkLockOnIdle.IsChecked = ManagerCore.Settings.LockOnIdleTime > 0;
      this.txtLockOnIdleTime.Text = ManagerCore.Settings.LockOnIdleTime.ToString();
      this.txtLockOnIdleTime.IsEnabled = this.chkLockOnIdle.IsChecked == true;
    }

    private void ChkEnableEncryptionChecked(object sender, RoutedEventArgs e) {
      if (this.Communicator != null) {
        // The synchronizer's password is reset to null before the wizard command runs, with this
        // view as both parameter and target.
        this.Communicator.Core.GetDefaultSynchronizer().Password = null;
        AppCommands.Wizard.Execute(this, this);
      }
    }

    /// <summary> The communicator changed.</summary>
    protected internal override void OnCommunicatorChanged() {
      // Detaching first stops the binding from raising Checked when it sets IsChecked to true,
      // which would otherwise clear the password and open the wizard just by showing the page.
      this.chkEnableEncryption.Checked -= this.ChkEnableEncryptionChecked;
      base.OnCommunicatorChanged();

      var setting = ManagerCore.Settings;

      this.chkLockObvevanWhenSystemLock.UpdateBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, setting, "LockOnSystemLock");
      this.chkUnlockObvevanOnStartup.UpdateBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, setting, "UnLockOnLaunch");

      // With no communicator, both values are null, so the encryption checkbox is bound to a null
      // source and no Checked handler is attached.
      var first = this.Communicator?.Core.GetDefaultSynchronizer();
      var cfg = first?.Settings;

      this.chkEnableEncryption.UpdateBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, cfg, "EnableEncryption");

      if (this.Communicator != null) {
        this.chkEnableEncryption.Checked += this.ChkEnableEncryptionChecked;
      }
    }

    private void LockOnIdleChecked(object sender, RoutedEventArgs e) {
      // Turning the option on with no positive time stores a default of 5. An existing positive
      // value is kept as it is.
      if (ManagerCore.Settings.LockOnIdleTime <= 0) {
        ManagerCore.Settings.LockOnIdleTime = 5;
        this.UpdateIdleControls();
      }
    }

    private void LockOnIdleUnchecked(object sender, RoutedEventArgs e) {
      if (ManagerCore.Settings.LockOnIdleTime > 0) {
        ManagerCore.Settings.LockOnIdleTime = 0;
        this.UpdateIdleControls();
      }
    }

    private void LockOnIdleChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
      int newInterval;
      // TryParse leaves newInterval at 0 when it fails. So text like "abc", "" or "-3" is replaced
      // with the current setting, while "10" is stored as 10.
      int.TryParse(this.txtLockOnIdleTime.Text, out newInterval);

      if (newInterval > 0) {
        ManagerCore.Settings.LockOnIdleTime = newInterval;
      } else {
        this.txtLockOnIdleTime.Text = ManagerCore.Settings.LockOnIdleTime.ToString();
      }
    }
  }
}
