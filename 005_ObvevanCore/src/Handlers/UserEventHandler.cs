/*
 * Declares a callback type that receives a single IContact.
 */
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Handlers
{
    
    public delegate void UserEventHandler(IContact user);
}
