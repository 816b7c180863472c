/*
 * Builds the settings navigation tree and swaps views in the main content area. After the base
 * list is built, it adds two categories of SettingsViewFilter entries, but only while a
 * communicator is present and unlocked. Selecting an entry detaches the communicator from the
 * current view, creates a new view, hands it the communicator and places it in the main content.
 */
namespace Obvevan.Client.Modes.Settings {
  using System.Windows.Controls;

  using Obvevan.Client.Controls;
  using Obvevan.Core;

  internal sealed class SettingsViewFilterList : ViewFilterList {
    public SettingsViewFilterList() {
    }

    protected override void BuildFilterList() {
      base.BuildFilterList();

      // With no communicator, or while locked, only the base entries appear.
      if (this.Communicator != null && this.Communicator.IsLocked == false) {
        // The addSync variable is reused for the second category further down, after this first
        // tree item has been added to the tree.
        var addSync = new TreeViewItem() { Header = new ViewCategoryTreeViewItem(Resources2.LocalizedText133()) };
        // The security entry is the only one marked IsSelected, so it starts as the selected
        // entry. Each pack URI passed here is what GetImageUrl returns for its entry.
        addSync.Items.Add(
          new ViewTreeViewItem(
            new SettingsViewFilter(
              Resources2.LocalizedText242(), 
              Resources2.LocalizedText246(), 
              "pack://application:,,,/Obvevan;Component/Modes/Settings/SecurityView.xaml", 
              typeof(SecurityView)
            )
          ) { IsSelected = true, EnableCount = false }
        );
        addSync.Items.Add(
          new ViewTreeViewItem(
            new SettingsViewFilter(
              Resources2.LocalizedText230(), 
              Resources2.LocalizedText240(), 
              "pack://application:,,,/Obvevan;Component/Modes/Settings/InterfaceView.xaml", 
              typeof(InterfaceView)
            )
          ) { EnableCount = false }
        );
        addSync.Items.Add(
          new ViewTreeViewItem(
            new SettingsViewFilter(
              Resources2.LocalizedText225(), 
              Resources2.LocalizedText229(), 
              "pack://application:,,,/Obvevan;Component/Modes/Settings/FilesView.xaml", 
              typeof(FilesView)
            )
          ) { EnableCount = false }
        );
        addSync.Items.Add(
          new ViewTreeViewItem(
            new SettingsViewFilter(
              Resources2.LocalizedText255(), 
              Resources2.LocalizedText258(),
              "pack://application:,,,/Obvevan;Component/Modes/Settings/UpdateView.xaml", 
              typeof(UpdateView)
            )
          ) { EnableCount = false }
        );
        this.treeView1.Items.Add(addSync);

        addSync = new TreeViewItem() { Header = new ViewCategoryTreeViewItem(Resources2.LocalizedText132()) };
        addSync.Items.Add(
          new ViewTreeViewItem(
            new SettingsViewFilter(
              Resources2.LocalizedText118(), 
              Resources2.LocalizedText119(), 
              "pack://application:,,,/Obvevan;Component/Modes/Settings/SynchronizerView.xaml", 
              typeof(SynchronizerView)
            )
          ) { EnableCount = false }
        );
        addSync.Items.Add(
          new ViewTreeViewItem(new SettingsViewFilter(Resources2.LocalizedText108(), Resources2.LocalizedText109(), "pack://application:,,,/Obvevan;Component/Modes/Settings/LogView.xaml", typeof(LogView))) { EnableCount = false });
        this.treeView1.Items.Add(addSync);
      }
    }

    protected override void SelectedFilterChanged(ViewFilter vf) {
      // The outgoing view's Communicator is set to null so it stops holding this communicator
      // before it is replaced.
      var content = ModeBase.GetMainContent().Content as BaseControl;

      if (content != null) {
        content.Communicator = null;
      }

      // A new view instance is created on every selection and gets the communicator before it is
      // shown.
      var c = ((SettingsViewFilter)vf).CreateView();
      c.Communicator = this.Communicator;
      ModeBase.GetMainContent().Content = c;
    }
  }
}
