/*
 * Carries a user's details as plain settable properties with no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Synchronizer
{
	public class User
	{
		/// <summary>
		/// Id is nullable, so a user can exist without one.
		/// </summary>
		public Guid? Id { get; set; }

		public string Firstname { get; set; }

		public string Lastname { get; set; }

		public string PrivatePhone { get; set; }

		public string PrivateFax { get; set; }

		public string BusinessPhone { get; set; }

		public string BusinessFax { get; set; }

		public string MobilePhone { get; set; }

		public string Company { get; set; }

		/// <summary>
		/// Tags, EMails and SynchronizerIDs hold plain strings and stay null until assigned.
		/// </summary>
		public List<string> Tags { get; set; }

		public List<string> EMails { get; set; }

		public Poco.Reference ImageRaw { get; set; }

		public List<string> SynchronizerIDs { get; set; }

		/// <summary>
		/// LastContact is a non-nullable DateTime, so when it is never set it reads as
		/// DateTime.MinValue.
		/// </summary>
		public DateTime LastContact { get; set; }

		public bool ContactRequired { get; set; }

		public Guid? ContactGroup { get; set; }

		public ActionPriorityType Priority { get; set; }

		public UserType Type { get; set; }

		public string Notes { get; set; }
	}
}
