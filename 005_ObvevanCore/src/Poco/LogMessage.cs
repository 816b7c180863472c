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
    }
}
