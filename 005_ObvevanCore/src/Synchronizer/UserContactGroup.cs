/*
 * Plain record of a contact group's id, title and days between contacts.
 */
using System;

namespace Obvevan.Core.Synchronizer
{
	public class UserContactGroup
	{
		public Guid Id { get; set; }

		public string Title { get; set; }

		public double DaysPerContact { get; set; }
	}
}
