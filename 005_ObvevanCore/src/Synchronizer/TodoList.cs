/*
 * Holds item lists and a version string as plain settable properties, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Obvevan.Core.Synchronizer
{
	public class TodoList
	{
		/// <summary>
		/// No list here is initialised, so each one stays null until a caller assigns it.
		/// </summary>
		public List<Action> Actions { get; set; }

		public List<ActionTemplate> ActionTemplates { get; set; }

		public List<User> Users { get; set; }

		public List<UserContactGroup> UserContactGroups { get; set; }

		public List<Project> Projects { get; set; }

		public List<Tag> Tags { get; set; }

		public string Version { get; set; }
	}
}
