/*
 * Builds the settings navigation tree in two sections, General (expanded) and Debugging, with one
 * SettingsViewFilter per page. When a page is selected, it swaps the main content for a newly
 * created control of that page's type.
 */
using System.Windows.Controls;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Settings
{
	internal sealed class SettingsViewFilterList : ViewFilterList
	{
		protected override void BuildFilterList()
		{
			base.BuildFilterList();

			// The pages reach the store through the communicator, so they are listed only while
			// unlocked.
			if (this.Communicator == null || this.Communicator.IsLocked)
				return;

			// Counts are turned off on every entry because SettingsViewFilter.Filter matches no
			// item.
			var sectionGeneral = new TreeViewItem { Header = new ViewCategoryTreeViewItem(Strings.Section_General), IsExpanded = true };
			// Security is the only entry marked as selected, so it is the page highlighted when
			// the tree is built.
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Strings.security, Strings.securityTooltip, @"Images\ModeImages\lock.png", typeof(SecurityView))) { IsSelected = true, EnableCount = false });
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Strings.settings_interface, Strings.interfaceTooltip, @"Images\ModeImages\window.png", typeof(InterfaceView))) { EnableCount = false });
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Strings.files, Strings.filesToolTip, @"Images\ModeImages\page.png", typeof(FilesView))) { EnableCount = false });
			sectionGeneral.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Strings.settings_updates, Strings.settings_updates_tooltip, @"Images\ModeImages\computer_go.png", typeof(UpdateView))) { EnableCount = false });
            this.treeView1.Items.Add(sectionGeneral);


            var sectionDebug = new TreeViewItem { Header = new ViewCategoryTreeViewItem(Strings.Section_Debugging) };
            sectionDebug.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Strings.synchronize, Strings.settings_synchronizer_tooltip, @"Images\ModeImages\wand.png", typeof(SynchronizerView))) { EnableCount = false });
            sectionDebug.Items.Add(new ViewTreeViewItem(new SettingsViewFilter(Strings.information_log, Strings.optionsShowLogDetailsTooltip, @"Images\ModeImages\ZoomToFit.png", typeof(LogView))) { EnableCount = false });
            this.treeView1.Items.Add(sectionDebug);
		}

		protected override void SelectedFilterChanged(ViewFilter filter)
		{
			// The current page is given a null communicator before it is replaced, so overrides
			// such as LogView's OnCommunicatorChanging can unhook their events. Content that is
			// not a BaseControl is left untouched.
			BaseControl baseControl = ModeBase.GetMainContent().Content as BaseControl;
			if (baseControl != null)
				baseControl.Communicator = null;
			// A new control is made for every selection, so returning to a page rebuilds it and
			// rebinds it from the current settings.
			BaseControl control = ((SettingsViewFilter)filter).GetControl();
			// The communicator is assigned before the control is placed in the main content.
			control.Communicator = Communicator;
			ModeBase.GetMainContent().Content = control;
		}
	}
}
