/*
 * Dialog for choosing a synchronizer add-in type and editing its settings in a property grid. The
 * caller checks for a true DialogResult and then reads Synchronizer and Settings, which both come
 * straight from the controls' current state. Changing the type replaces the settings object and
 * keeps only the name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;
using ComboBox=System.Windows.Controls.ComboBox;

namespace Obvevan.Client.Modes.Settings.Windows
{
  /// <summary>
  /// Interaction logic for AddSynchronizerWindow.xaml
  /// </summary>
  internal partial class AddSynchronizerWindow
  {
    internal AddSynchronizerWindow( CommunicatorBase communicator)
    {
      InitializeComponent();
      if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
      {
        // The enum's numeric value divided by 100 gives the scale factor, so a value of 125 scales
        // the content by 1.25.
        var scaling = (int)ManagerCore.Settings.DisplayScaling / 100d;
        adorner.LayoutTransform = new ScaleTransform (scaling, scaling);
      }

      propertyGrid.CreateNew = true;
      this.Title = WindowTitles.AddSynchronizerTitle();
      HelpProvider.SetHelp (WindowTitles.StorageType(), WindowTitles.StorageTypeDescription(), null, image2, cobSyncType);
      // This placeholder mainly carries a default name: the prefix plus the current synchronizer
      // count, so two existing entries give prefix + "2".
      propertyGrid.SelectedObject = new SynchronizerSettings(string.Empty, Guid.Empty)
                                      {
                                        Name=StringResources.DefaultSynchronizerName+communicator.Core.Synchronizers.Count()
                                      };

      cobSyncType.ItemsSource = communicator.Core.AddinManager.Addins;
      cobSyncType.SelectedIndex = 0;

      buttonOk.Content = WindowTitles.Ok();
      buttonCancel.Content = WindowTitles.Cancel();
    }

    private void ButtonOkClick(object sender, RoutedEventArgs e)
    {
      // Setting DialogResult closes the dialog, so an empty name closes it with false, the same as
      // Cancel.
      DialogResult = Settings.Name.Length > 0;
    }

    private void ButtonCancelClick(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }

    internal Addin<ISynchronizer, SynchronizerSettings> Synchronizer
    {
      // Null when no add-in is selected.
      get { return cobSyncType.SelectedValue as Addin<ISynchronizer, SynchronizerSettings>; }
    }

    internal SynchronizerSettings Settings
    {
      get { return propertyGrid.SelectedObject as SynchronizerSettings; }
    }

    private void CobSyncTypeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      var synctype = cobSyncType.SelectedValue as Addin<ISynchronizer, SynchronizerSettings>;
      if (synctype != null)
      {
        // Every type switch creates fresh settings with a new Guid and copies only the name, so
        // other edits are lost.
        var settings = synctype.CreateSettings(Guid.NewGuid());
        settings.Name = Settings.Name;
        propertyGrid.SelectedObject = settings;

        txtDescription.Text = ExtensionHelper.GetTranslation(settings.GetDescriptionKey());
      }
    }
  }
}
