/*
 * Lets the user settle synchronisation conflicts by giving each one a direction: update external
 * (right), update local (left), or ignore (skip). The constructor translates the labels, stores
 * the conflicts and fills the list. Every direction change and every filter checkbox toggle
 * rebuilds the list through UpdateConflicts, which also re-evaluates the OK button. OK stays
 * disabled while any stored conflict still has the Unknown direction. Selecting a row shows that
 * conflict's differences.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;

namespace Obvevan.Client.Modes.Todo.Windows
{
	/// <summary>
	/// Interaction logic for ActionSynchronizationWindow.xaml
	/// </summary>
	internal partial class ActionSynchronizationWindow
	{
		/// <summary>
		/// The direction buttons set Direction on items taken from this sequence, and
		/// UpdateOkButton reads Direction back from it.
		/// </summary>
		private readonly IEnumerable<SynchronisationConflict> conflicts;

		internal ActionSynchronizationWindow(ISynchronizer synchronizer, IEnumerable<SynchronisationConflict> conflicts)
		{
			this.InitializeComponent();
			
			if(ManagerCore.Settings.DisplayScaling!=ScalingType.Scaling100)
			{
				// The numeric value of DisplayScaling is read as a percentage. For example, 125
				// scales both axes by 1.25. Scaling100 leaves the layout unscaled.
				double scaleRate = (int)ManagerCore.Settings.DisplayScaling / 100.0;
				this.adorner.LayoutTransform = new System.Windows.Media.ScaleTransform(scaleRate, scaleRate);
			}

			this.buttonCancel.Content = Translations.Translate("CANCEL");
			this.buttonOk.Content = Translations.Translate("OK");
			this.buttonSkip.Content = Translations.Translate("skip");
			this.buttonRight.Content = Translations.Translate("right");
			this.buttonLeft.Content = Translations.Translate("left");
			this.headerLocal.Header="local";
			// The local header is a literal, and the buttons use the current translation. The
			// remote header is looked up in the default language through Translate.
			this.headerRemote.Header = Translate(synchronizer.RemoteTranslationKey);

			this.conflicts = conflicts;
			// This must run after conflicts is assigned, because it builds the list and the OK
			// state from that field.
			this.UpdateConflicts();
		}

		private static string Translate(string key)
		{
			// Hack to access the translator for the default language
			string t = Translations.CurrentTranslations.GetString(key, WindowTitles.DefaultLanguage());
			// If no translation exists, the key itself is returned, so the header is never null.
			return t ?? key;
		}

		private void UpdateConflicts()
		{
			if (this.conflicts!=null)
			{
				// A conflict is shown only if every category it falls into has its checkbox
				// checked. For example, a conflict with LocalMissing true and Direction
				// UpdateLocal needs both checkBoxLocalMissing and checkBoxChangeLocal checked. An
				// indeterminate (null) checkbox counts as unchecked. Rows are ordered by ItemType.
				this.listView1.ItemsSource = this.conflicts.Where(
					n => (this.checkBoxLocalMissing.IsChecked == true || n.LocalMissing == false) &&
							(this.checkBoxRemoteMissing.IsChecked == true || n.ExternalMissing == false) &&
							(this.checkBoxChangeLocal.IsChecked == true || n.Direction != SynchronisationDirection.UpdateLocal) &&
							(this.checkBoxChangeRemote.IsChecked == true || n.Direction != SynchronisationDirection.UpdateExternal) &&
							(this.checkBoxSkip.IsChecked == true || n.Direction != SynchronisationDirection.Ignore)).OrderBy(n=>n.ItemType);
			}
			else
			{
				this.listView1.ItemsSource = null;
			}

			// The buttons change Direction just before calling this method, so the OK state has to
			// be rebuilt here.
			UpdateOkButton();
		}

		private void ButtonOkClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void ButtonRightClick(object sender, RoutedEventArgs e)
		{
			// The index is read before the list is rebuilt, and index + 1 is then selected so the
			// user moves down a row. For example, with row 2 selected, row 3 of the rebuilt list
			// is selected next.
			int index = this.listView1.SelectedIndex;

			// Applies to every selected row, not only the one at SelectedIndex. Items that are not
			// conflicts are passed over.
			foreach(object o in this.listView1.SelectedItems)
			{
				var c = o as SynchronisationConflict;
				if(c!=null)
				{
					c.Direction=SynchronisationDirection.UpdateExternal;	
				}
			}

			this.UpdateConflicts();

			this.listView1.SelectedIndex = index + 1;
			this.listView1.ScrollIntoView(this.listView1.SelectedItem);
		}

		private void ButtonSkipClick(object sender, RoutedEventArgs e)
		{
			// Same flow as ButtonRightClick, but marks the selected conflicts as Ignore.
			int index = this.listView1.SelectedIndex;

			foreach(object o in this.listView1.SelectedItems)
			{
				var c = o as SynchronisationConflict;
				if(c!=null)
				{
					c.Direction=SynchronisationDirection.Ignore;	
				}
			}

			this.UpdateConflicts();

			this.listView1.SelectedIndex = index + 1;
			this.listView1.ScrollIntoView(this.listView1.SelectedItem);
		}

		private void ButtonLeftClick(object sender, RoutedEventArgs e)
		{
			// Same flow as ButtonRightClick, but makes local the side that gets updated.
			int index = this.listView1.SelectedIndex;

			foreach(object o in this.listView1.SelectedItems)
			{
				var c = o as SynchronisationConflict;
				if(c!=null)
				{
					c.Direction=SynchronisationDirection.UpdateLocal;	
				}
			}

			this.UpdateConflicts();

			this.listView1.SelectedIndex = index + 1;
			this.listView1.ScrollIntoView(this.listView1.SelectedItem);
		}

		private void CheckChanged(object sender, RoutedEventArgs e)
		{
			this.UpdateConflicts();
		}

		private void ListView1SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var o = this.listView1.SelectedItem as SynchronisationConflict;
			if(o!=null)
			{
				// When the selection is cleared, the previous differences text is left in place.
				this.txtChanges.Text = o.GetDifferences();
			}
		}

		private void UpdateOkButton()
		{
			// Starts as true, so a null or empty conflict set allows confirming at once.
			bool isOk = true;

			if (this.conflicts!=null)
			{
				// Checks the whole stored sequence, not the filtered list, so hidden unresolved
				// conflicts still keep OK disabled.
				foreach (SynchronisationConflict c in this.conflicts)
				{
					if(c.Direction==SynchronisationDirection.Unknown)
					{
						isOk = false;
						break;
					}
				}
			}

			this.buttonOk.IsEnabled = isOk;
		}
	}
}
