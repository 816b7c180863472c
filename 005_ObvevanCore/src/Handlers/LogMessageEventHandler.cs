using Obvevan.Core.Poco;
using PostSharp.Laos;

namespace Obvevan.Core.Handlers
{
    
    public delegate void LogMessageEventHandler(LogMessage message);
}
