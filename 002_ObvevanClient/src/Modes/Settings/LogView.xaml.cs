/*
 * Lists the core's log messages and refreshes the list when a communicator is attached and each
 * time it locks or unlocks. While the communicator is locked, the list stays empty.
 * OnCommunicatorChanging unhooks both events from the outgoing communicator before the swap, so
 * that communicator can no longer refresh this view.
 */
using System.Windows;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Settings
{
	/// <summary>
	/// Interaction logic for LogView.xaml
	/// </summary>
	internal partial class LogView
	{
		public LogView()
		{
			this.InitializeComponent();
			this.btnMemDump.Visibility = Visibility.Hidden;
		}

		protected internal override void OnCommunicatorChanging()
		{
			base.OnCommunicatorChanging();
			if (this.Communicator != null)
			{
				this.Communicator.Locked -= this.OnUnLocked;
				this.Communicator.Unlocked -= this.OnUnLocked;
			}
		}

		protected internal override void OnCommunicatorChanged()
		{
			base.OnCommunicatorChanged();

			if (this.Communicator != null)
			{
				this.Communicator.Locked += this.OnUnLocked;
				this.Communicator.Unlocked += this.OnUnLocked;
				this.OnUnLocked();
			}
		}

		private void OnUnLocked()
		{
			this.UpdateLog();
		}

		private void MemoryDumpClick(object sender, RoutedEventArgs e)
		{
            // Starts the entry executable again with "-memdump" and the current process id as its
            // argument.
            System.Diagnostics.Process.Start(System.Reflection.Assembly.GetEntryAssembly().Location, $"-memdump {System.Diagnostics.Process.GetCurrentProcess().Id}");
        }

        private void UpdateLog()
		{
			// The list is cleared before the lock check so that a locked communicator leaves it
			// empty rather than stale.
			this.listBoxLog.Items.Clear();
			if (this.Communicator.IsLocked == false)
				foreach (LogMessage logMessage in this.Communicator.TorlaLin.Core.Messages)
					this.listBoxLog.Items.Add(logMessage);
		}
	}
}
