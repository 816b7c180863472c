using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Handlers
{
    
    public delegate void ItemAction(IItemBase item);
}
