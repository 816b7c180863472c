/*
 * Shows the core's message log in a list, but only while the communicator is unlocked. Handlers
 * for Locked and Unlocked are attached when a communicator is set and removed before it is
 * replaced, so only the current communicator refreshes the list.
 */
namespace Obvevan.Client.Modes.Settings {
  using System.Diagnostics;
  using System.Reflection;
  using System.Windows;

  using Obvevan.Addins.Sdk;
  using Obvevan.Client.Controls;

  /// <summary>
  /// Interaktionslogik für LogView.xaml
  /// </summary>
  partial class LogView : ModeControl {
    public LogView() {
      this.InitializeComponent();
      this.btnMemDump.Visibility = Visibility.Hidden;
    }

    /// <summary> The communicator changing.</summary>
    protected internal override void OnCommunicatorChanging() {
      base.OnCommunicatorChanging();

      if (this.Communicator != null) {
        this.Communicator.Locked -= this.OnUnLocked;
        this.Communicator.Unlocked -= this.OnUnLocked;
      }
    }

    /// <summary> The communicator changed.</summary>
    protected internal override void OnCommunicatorChanged() {
      base.OnCommunicatorChanged();

      if (this.Communicator != null) {
        this.Communicator.Locked += this.OnUnLocked;
        this.Communicator.Unlocked += this.OnUnLocked;
        // Fills the list at once rather than waiting for the next lock or unlock event.
        this.OnUnLocked();
      }
    }

    private void OnUnLocked() {
      this.UpdateLog();
    }

    private void MemoryDumpClick(object sender, RoutedEventArgs e) {
      // Starts a second copy of the entry executable and passes it the --outputProcDump switch
      // with this process's id.
      Process.Start(Assembly.GetEntryAssembly().Location, $"--outputProcDump {Process.GetCurrentProcess().Id}");
    }

    private void UpdateLog() {
      // The list is cleared first, so after a lock it is left empty rather than showing old
      // messages.
      this.listBoxLog.Items.Clear();

      if (this.Communicator.IsLocked == false) {
        foreach (var message in this.Communicator.TodoManager.Core.Messages) {
          this.listBoxLog.Items.Add(message);
        }
      }
    }
  }
}
