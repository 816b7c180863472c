/*
 * Declares a callback type that receives a single ITag.
 */
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Handlers
{
    
    public delegate void TagEventHandler(ITag tag);
}
