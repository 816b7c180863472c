/*
 * Settings page for update checks. The constructor fills the frequency combo box from the
 * UpdateFrequencyType enum, and the controls are bound to ManagerCore.Settings once a communicator
 * is set.
 */
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Settings
{
  /// <summary>
  /// Interaction logic for UpdateView.xaml
  /// </summary>
  internal partial class UpdateView
  {
    public UpdateView()
    {
      InitializeComponent();
      txtUpdateFrequency.Text = WindowTitles.UpdateFrequency();
      chkCheckForBeta.Content = WindowTitles.CheckForBeta();

      EnumConverter.FillComboBox(cobUpdateFrequency, typeof(Core.Poco.UpdateFrequencyType));
    }

    protected internal override void OnCommunicatorChanged()
    {
      base.OnCommunicatorChanged();

      // The settings come from ManagerCore, not from the communicator. The bindings are rebuilt on
      // every communicator change, and the combo box binding is two-way through EnumConverter.
      var settings = ManagerCore.Settings;
      chkCheckForBeta.UpdateBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, settings, "CheckForBetaVersion");
      cobUpdateFrequency.UpdateBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, settings, "UpdateFrequency", System.Windows.Data.BindingMode.TwoWay, new EnumConverter());

    }

    
  }
}
