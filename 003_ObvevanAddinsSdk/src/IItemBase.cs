/*
 * Base item contract for ITaggedItem and IContactGroup: Guid identity, a validity flag,
 * synchronizer ids, cloning and id comparison.
 */
using System;

namespace Obvevan.Addins.Sdk
{
    public interface IItemBase
    {
        Guid Guid { get; }
        bool ValidEntry { get; set; }
        ISynchronizerIdList SynchronizerIDs { get; }
        IItemBase Clone();
        void AddMissingSynchronizerIDs(IItemBase from);
        bool SameId(IItemBase other);
    }
}
