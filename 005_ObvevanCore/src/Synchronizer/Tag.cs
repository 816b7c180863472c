using System.Collections.Generic;

using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Synchronizer
{
	/// <summary>
	/// Plain record for a tag as exchanged with an outside source.
	/// </summary>
	public class Tag
	{
		public string Title { get; set; }

		public RgbColor Color { get; set; }

		/// <summary>
		/// The tags direct parent(s).
		/// </summary>
		public List<string> Parents { get; set; }
	}
}
