/*
 * Marks a property with a synchronization mode, which defaults to
 * SynchronizeAttributeType.Synchronize when none is given.
 */
using System;
using System.Xml.Serialization;

namespace Obvevan.Addins.Sdk {
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class SynchronizeAttribute : Attribute {
		public SynchronizeAttribute() :
			this(SynchronizeAttributeType.Synchronize) { }

		public SynchronizeAttribute(SynchronizeAttributeType type) {
			Type = type;
		}

		/// <summary>
		/// XmlIgnore keeps Type out of XML serialization.
		/// </summary>
		[XmlIgnore]
		public SynchronizeAttributeType Type { get; private set; }
	}
}
