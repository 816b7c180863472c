using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Handlers
{
    
    public delegate bool ItemPredicate(IItemBase item);
}
