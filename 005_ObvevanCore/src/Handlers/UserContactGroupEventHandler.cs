/*
 * Declares a callback type that receives a single IContactGroup.
 */
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Handlers
{
    
    public delegate void UserContactGroupEventHandler(IContactGroup group);
}
