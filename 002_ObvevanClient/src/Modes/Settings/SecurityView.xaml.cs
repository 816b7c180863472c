using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Command;

namespace Obvevan.Client.Modes.Settings
{
	internal partial class SecurityView
	{
		public SecurityView()
		{
			this.InitializeComponent();
			this.chkLockObvevanWhenSystemLock.Content = Strings.config_LockObvevanWhenSystemLock;
			this.chkUnlockObvevanOnStartup.Content = Strings.config_UnlockObvevanOnStartup;
			this.chkEnableEncryption.Content = Strings.settings_synchronizer_encrypt;
			this.chkLockOnIdle.Content = Strings.settings_general_lockonidle;
			this.CommandBindings.Add(new CommandBinding(CoreCommands.ResetPassword, this.ResetPasswordExecuted));
			// The idle controls are set here from the global settings, which are shown without
			// needing a communicator.
			this.UpdateIdleControls();
		}

		private void UpdateIdleControls()
		{
			this.chkLockOnIdle.IsChecked = ManagerCore.Settings.LockOnIdleTime > 0;
			this.txtLockOnIdleTime.Text = ManagerCore.Settings.LockOnIdleTime.ToString();
			this.txtLockOnIdleTime.IsEnabled = this.chkLockOnIdle.IsChecked ?? false;
		}

		private void ChkEnableEncryptionChecked(object sender, RoutedEventArgs e)
		{
			if (this.Communicator != null)
			{
				// Enabling encryption runs the reset command, so the new password is set through
				// that command; the held password stays, so a cancelled change keeps the store as it was.
				CoreCommands.ResetPassword.Execute(this, this);
				// The box shows the setting again, which a cancelled change has turned off.
				this.chkEnableEncryption.GetBindingExpression(ToggleButton.IsCheckedProperty).UpdateTarget();
			}
		}

		/// <summary>
		/// The new password of the default store is asked for and the store is written under it.
		/// </summary>
		private void ResetPasswordExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.Communicator.ChangePassword(this.Communicator.Core.GetDefaultSynchronizer());
		}

		protected internal override void OnCommunicatorChanged()
		{
			// The Checked handler is detached while the encryption binding is refreshed, so a bound
			// value of true does not start a password reset.
			this.chkEnableEncryption.Checked -= this.ChkEnableEncryptionChecked;

			base.OnCommunicatorChanged();

			Obvevan.Core.Poco.Settings settings = ManagerCore.Settings;
			this.chkLockObvevanWhenSystemLock.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "LockObvevanWhenSystemLock");
			this.chkUnlockObvevanOnStartup.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "UnlockObvevanOnStartup");

            var sync = this.Communicator?.Core.GetDefaultSynchronizer();
            var syncSettings = sync?.Settings;
            this.chkEnableEncryption.UpdateBinding(ToggleButton.IsCheckedProperty, syncSettings, "EnableEncryption");

            // It is reattached only with a communicator, because the handler needs it to reach the
            // synchronizer.
            if (this.Communicator != null)
				this.chkEnableEncryption.Checked += this.ChkEnableEncryptionChecked;
		}

		private void LockOnIdleChecked(object sender, RoutedEventArgs e)
		{
			// Checking with no positive time stored sets a default of 5; a time of zero or less
			// means locking on idle is off.
			if (ManagerCore.Settings.LockOnIdleTime <= 0)
			{
				ManagerCore.Settings.LockOnIdleTime = 5;
				this.UpdateIdleControls();
			}
		}

		private void LockOnIdleUnchecked(object sender, RoutedEventArgs e)
		{
			// Unchecking stores 0 as the off marker; the previous time is not kept.
			if (ManagerCore.Settings.LockOnIdleTime > 0)
			{
				ManagerCore.Settings.LockOnIdleTime = 0;
				this.UpdateIdleControls();
			}
		}

		private void LockOnIdleChanged(object sender, TextChangedEventArgs e)
		{
			int time;
			// A failed parse leaves time at 0, so empty or non-numeric text resets the box to the
			// stored value, and that reset raises this handler again with valid text.
			int.TryParse(this.txtLockOnIdleTime.Text, out time);
			if (time > 0)
				ManagerCore.Settings.LockOnIdleTime = time;
			else
				this.txtLockOnIdleTime.Text = ManagerCore.Settings.LockOnIdleTime.ToString();
		}
	}
}
