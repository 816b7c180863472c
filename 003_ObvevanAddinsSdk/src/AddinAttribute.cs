/*
 * Marks a class as an add-in with a name and, optionally, a settings type. The two-argument
 * constructor chains to the one-argument one, so Name is always set.
 */
using System;

namespace Obvevan.Addins.Sdk {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddinAttribute : Attribute {
		public AddinAttribute(string name) {
			Name = name;
		}

		public AddinAttribute(string name, Type settingsType) : this(name) {
			SettingsType = settingsType;
		}

		public string Name { get; private set; }
		/// <summary>
		/// SettingsType stays null when the name-only constructor is used.
		/// </summary>
		public Type   SettingsType { get; private set; }
	}
}
