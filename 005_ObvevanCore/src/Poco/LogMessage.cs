using System;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A single log message.
    /// </summary>
    public class LogMessage
    {
        public string Message { get; set; }

        public DateTime TimeStamp { get; set; }

        public LogMessageType Type { get; set; }

        /// <summary>
        /// The client's log page lists each message as this text.
        /// </summary>
        public override string ToString()
        {
            return TimeStamp + " " + Type + ": " + Message;
        }
    }
}
