/*
 * Defines a serializable exception type with the usual constructor set.
 */
using System;
using System.Runtime.Serialization;

namespace Obvevan.Addins.Sdk {
	[Serializable]
	public class ObvevanException : Exception {
		public ObvevanException() { }
		public ObvevanException(string message) : base(message) { }
		public ObvevanException(string message, Exception innerException) : base(message, innerException) { }
		/// <summary>
		/// This constructor lets the serializer rebuild the exception from SerializationInfo during
		/// deserialization.
		/// </summary>
		protected ObvevanException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
