/*
 * Declares a callback type that receives a single LogMessage.
 */
using Obvevan.Core.Poco;

namespace Obvevan.Core.Handlers
{
    
    public delegate void LogMessageEventHandler(LogMessage message);
}
