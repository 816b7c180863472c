using Obvevan.Addins.Sdk;
using PostSharp.Laos;

namespace Obvevan.Core.Handlers
{
    
    public delegate void UserContactGroupEventHandler(IContactGroup user);
}
