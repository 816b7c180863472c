/*
 * Settings page for update behaviour: the constructor sets localized labels and fills the
 * frequency combo box with the values of UpdateFrequencyType. Once a communicator is attached, the
 * beta check box and the frequency combo box are bound to the shared core settings.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Settings
{
    /// <summary>
    /// Interaction logic for UpdateView.xaml
    /// </summary>
    internal partial class UpdateView : ModeControl
    {
        public UpdateView()
        {
            InitializeComponent();
            txtUpdateFrequency.Text = Resources2.LocalizedText257();
            chkCheckForBeta.Content = Resources2.LocalizedText256();

            EnumConverter.FillComboBox(cobUpdateFrequency, typeof(UpdateFrequencyType));
        }

        /// <summary>
        /// Bindings are set here rather than in the constructor. The frequency combo box goes
        /// through EnumConverter in both directions, so the entry the user selects is written back
        /// into UpdateFrequency.
        /// </summary>
        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();
            var settings = ManagerCore.Settings;

            chkCheckForBeta.UpdateBinding(ToggleButton.IsCheckedProperty, settings, "IsBeta");
            cobUpdateFrequency.UpdateBinding(Selector.SelectedItemProperty, settings, "UpdateFrequency", BindingMode.TwoWay, new EnumConverter());
        }
    }
}
