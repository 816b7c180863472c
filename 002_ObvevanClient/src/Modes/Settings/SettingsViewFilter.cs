/*
 * Describes one settings page as a navigation entry: its title, tooltip, icon path and the control
 * type to create. It matches no item, accepts no assignment and has no sorter, so it only serves
 * as a menu entry.
 */
using System;
using System.Collections.Generic;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Settings
{
	internal sealed class SettingsViewFilter: ViewFilter
	{
		private readonly string title;
		private readonly string tooltip;
		private readonly string icon;
		private readonly Type type;

		public SettingsViewFilter(string title, string tooltip, string icon, Type type)
		{
			this.title = title;
			this.tooltip = tooltip;
			this.icon = icon;
			this.type = type;
		}

		public override string GetImageUrl()
		{
			return this.icon;
		}

		public override string GetTitle()
		{
			return this.title;
		}

        public override string GetToolTip()
        {
            return this.tooltip;
        }

        public override bool Filter(IItemBase item, string searchString, IEnumerable<ITag> activeTags)
		{
			return false;
		}

		public override bool AssignmentPossible(IItemBase item)
		{
			return false;
		}

		public override void Assign(IItemBase item)
		{
			
		}

		protected override IViewSorter GetDefaultCurrentSorter()
		{
			return null;
		}

		internal BaseControl GetControl()
		{
			// Each call builds a new instance. The type must have a public parameterless
			// constructor and derive from BaseControl, otherwise Activator or the cast throws.
			return (BaseControl)Activator.CreateInstance(this.type);
		}
	}
}
