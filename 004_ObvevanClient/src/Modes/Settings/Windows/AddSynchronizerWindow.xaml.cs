/*
 * Dialog for creating a synchronizer: the user picks an addin type from a combo box and edits that
 * type's settings object in a property grid, and the caller reads Synchronizer and Settings after
 * the dialog closes. Changing the type replaces the settings object with a fresh one created by
 * the addin, keeping only the name typed so far.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Settings.Windows
{
    /// <summary>
    /// Interaction logic for AddSynchronizerWindow.xaml
    /// </summary>
    internal partial class AddSynchronizerWindow
    {
        internal AddSynchronizerWindow(CommunicatorBase communicator)
        {
            InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The enum's numeric value is treated as a percentage, so a value of 150 would
                // scale the content by 1.5; at Scaling100 no transform is applied.
                var scaling = (double)ManagerCore.Settings.DisplayScaling / 100;
                adorner.LayoutTransform = new ScaleTransform(scaling, scaling);
            }

            propertyGrid.CreateNew = true;
            Title = Resources2.LocalizedText059();
            HelpProvider.SetHelp(Resources2.LocalizedText259(), Resources2.LocalizedText260(), null, image2, cobSyncType);

            // The default name appends the current synchronizer count, for example the localized
            // word followed by 2 when two synchronizers exist. This object must be set before
            // SelectedIndex below, because the selection handler reads its Name.
            propertyGrid.SelectedObject = new SynchronizerSettings { Name = Localization.Synchronizer + communicator.Core.Synchronizers.Count() };
            cobSyncType.ItemsSource = communicator.Core.AddinManager.Addins;
            cobSyncType.SelectedIndex = 0;

            buttonOk.Content = Resources2.LocalizedText061();
            buttonCancel.Content = Resources2.LocalizedText060();
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // An empty name gives false, which closes the dialog the same way as Cancel.
            DialogResult = Settings.Name.Length != 0;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        internal Addin<ISynchronizer, SynchronizerSettings> Synchronizer
        {
            get
            {
                return cobSyncType.SelectedValue as Addin<ISynchronizer, SynchronizerSettings>;
            }
        }

        internal SynchronizerSettings Settings
        {
            get
            {
                return propertyGrid.SelectedObject as SynchronizerSettings;
            }
        }

        private void CobSyncTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var type = cobSyncType.SelectedValue as Addin<ISynchronizer, SynchronizerSettings>;
            // Only Name carries over to the new object; every other setting starts from the
            // defaults of the newly chosen type.
            var settings = type.CreateSettings();
            settings.Name = ((SynchronizerSettings)propertyGrid.SelectedObject).Name;
            propertyGrid.SelectedObject = settings;
            txtDescription.Text = settings.GetDescriptionKey().GetTranslation();
        }
    }
}
