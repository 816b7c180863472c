/*
 * Connects the file settings of the default synchronizer to this page and keeps the save-on-idle
 * check box and its number box in step with the global SaveOnIdleTime setting, where zero means
 * off. OnCommunicatorChanged rebinds the fields each time the communicator is swapped. The check
 * and text handlers write the setting and then redraw both controls through UpdateIdleControls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Settings
{
	internal partial class FilesView
	{
		public FilesView()
		{
			InitializeComponent();
			this.lblDestination.Text = Strings.folder_info;
			this.chkEnableBackup.Content = Strings.config_FileBackup;
			this.chkSaveOnIdle.Content = Strings.settings_general_saveonidle;
		}

		protected internal override void OnCommunicatorChanged()
		{
			base.OnCommunicatorChanged();

			// With no communicator, both sync and settings are null, and null is then handed to
			// both bindings as their source.
			var sync = this.Communicator?.Core.GetDefaultSynchronizer();
			var settings = sync?.Settings;
			this.txtDestination.UpdateBinding(FilenameBox.FilenameProperty, settings, "FileName", mode: BindingMode.TwoWay); //without databenging, it doesnt get updated on shift+enter
			this.chkEnableBackup.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "CreateFileBackup");


			this.UpdateIdleControls();
		}

		private void UpdateIdleControls()
		{
			// Both controls are derived only from the stored value. A value of 0 gives an
			// unchecked box, the text "0" and a disabled field.
			this.chkSaveOnIdle.IsChecked = ManagerCore.Settings.SaveOnIdleTime > 0;
			this.txtSaveOnIdleTime.Text = ManagerCore.Settings.SaveOnIdleTime.ToString();
			this.txtSaveOnIdleTime.IsEnabled = this.chkSaveOnIdle.IsChecked ?? false;
		}

		private void SaveOnIdleChecked(object sender, RoutedEventArgs e)
		{
			// The guard skips the write when idle saving is already on, so an existing time such
			// as 12 is kept rather than reset.
			if (ManagerCore.Settings.SaveOnIdleTime <= 0)
			{
				// Turning the option on from 0 stores a starting time of 5, and the redraw then
				// shows "5" in an enabled field.
				ManagerCore.Settings.SaveOnIdleTime = 5;
				UpdateIdleControls();
			}
		}

		private void SaveOnIdleUnchecked(object sender, RoutedEventArgs e)
		{
			if (ManagerCore.Settings.SaveOnIdleTime > 0)
			{
				ManagerCore.Settings.SaveOnIdleTime = 0;
				UpdateIdleControls();
			}
		}

		private void SaveOnIdleChanged(object sender, TextChangedEventArgs e)
		{
			int time;
			// A failed parse leaves time at 0. Text such as "abc", "0" or "-3" is replaced by the
			// stored value, while "12" stores 12.
			int.TryParse(this.txtSaveOnIdleTime.Text, out time);
			if (time > 0)
				ManagerCore.Settings.SaveOnIdleTime = time;
			else
				this.txtSaveOnIdleTime.Text = ManagerCore.Settings.SaveOnIdleTime.ToString();
		}
	}
}
