namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A single log message type.
    /// </summary>
    
    public enum LogMessageType
    {
        /// <summary>
        /// Fatal.
        /// </summary>
        Fatal,

        /// <summary>
        /// Error.
        /// </summary>
        Error,

        /// <summary>
        /// Warning.
        /// </summary>
        Warn,

        /// <summary>
        /// Information.
        /// </summary>
        Info,

        /// <summary>
        /// Debug.
        /// </summary>
        Debug

    }
}
