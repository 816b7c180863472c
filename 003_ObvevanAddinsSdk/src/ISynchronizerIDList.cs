/*
 * Holds item ids per synchronizer: Add stores one for a SynchronizerSettings, Contains and Get
 * look it up, and CopyFrom and AddMissing take ids from another list.
 */
using System;

namespace Obvevan.Addins.Sdk
{
    public interface ISynchronizerIdList
    {
        event Action<object> ItemAdded;
        event Action<object> ItemRemoved;
        void Add(SynchronizerSettings settings, string itemId);
        void CopyFrom(ISynchronizerIdList iSynchronizerIdList);
        void AddMissing(ISynchronizerIdList synchronizerIDs);
        bool Contains(SynchronizerSettings settings);
        string Get(SynchronizerSettings settings);
    }
}
