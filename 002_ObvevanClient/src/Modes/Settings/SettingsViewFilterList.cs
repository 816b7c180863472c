using System.Windows.Controls;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Settings
{
	internal sealed class SettingsViewFilterList : ViewFilterList
	{
		/// <summary>
		/// The items are added in display order; Security is preselected, so it is the first page
		/// shown.
		/// </summary>
		protected override void BuildFilterList()
		{
			base.BuildFilterList();

			// The pages reach the store through the communicator, so they are listed only while
			// unlocked.
			if (this.Communicator == null || this.Communicator.IsLocked)
				return;

			var sectionGeneral = new TreeViewItem { Header = new ViewCategoryTreeViewItem(Z.Section_General), IsExpanded = true };
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Z.security, Z.securityTooltip, @"Images\ModeImages\lock.png", typeof(SecurityView))) { IsSelected = true, EnableCount = false });
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Z.settings_interface, Z.interfaceTooltip, @"Images\ModeImages\window.png", typeof(InterfaceView))) { EnableCount = false });
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Z.files, Z.filesToolTip, @"Images\ModeImages\page.png", typeof(FilesView))) { EnableCount = false });
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Z.settings_updates, Z.settings_updates_tooltip, @"Images\ModeImages\computer_go.png", typeof(UpdateView))) { EnableCount = false });
            this.treeView1.Items.Add(sectionGeneral);


            var sectionDebug = new TreeViewItem { Header = new ViewCategoryTreeViewItem(Z.Section_Debugging) };
            sectionDebug.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Z.synchronize, Z.settings_synchronizer_tooltip, @"Images\ModeImages\wand.png", typeof(SynchronizerView))) { EnableCount = false });
            sectionDebug.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Z.information_log, Z.optionsShowLogDetailsTooltip, @"Images\ModeImages\ZoomToFit.png", typeof(LogView))) { EnableCount = false });
            this.treeView1.Items.Add(sectionDebug);
		}

		protected override void SelectedFilterChanged(ViewFilter filter)
		{
			// The outgoing page's communicator is cleared first, so its OnCommunicatorChanging can
			// unhook events before it is dropped.
			BaseControl baseControl = ModeBase.GetMainContent().Content as BaseControl;
			if (baseControl != null)
				baseControl.Communicator = null;
			// Each selection builds a fresh page, which then binds to the current communicator in
			// OnCommunicatorChanged.
			BaseControl control = ((SettingsViewFilter)filter).GetControl();
			control.Communicator = Communicator;
			ModeBase.GetMainContent().Content = control;
		}
	}
}
