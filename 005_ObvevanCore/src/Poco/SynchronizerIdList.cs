using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// The ids under which other synchronizers know an item, one per synchronizer (keyed by the
    /// synchronizer's settings id).
    /// </summary>
    [Serializable]
    public class SynchronizerIdList : ISynchronizerIdList
    {
        private readonly Dictionary<Guid, string> entries = new Dictionary<Guid, string>();

        [field: NonSerialized]
        public event Action<object> ItemAdded;

        [field: NonSerialized]
        public event Action<object> ItemRemoved;

        /// <summary>
        /// Synchronizer settings id to item id.
        /// </summary>
        internal IDictionary<Guid, string> Entries
        {
            get { return entries; }
        }

        public void Add(SynchronizerSettings settings, string itemId)
        {
            Set(settings.Id, itemId);
        }

        public void CopyFrom(ISynchronizerIdList iSynchronizerIdList)
        {
            foreach (var id in new List<Guid>(entries.Keys))
                Remove(id);
            AddMissing(iSynchronizerIdList);
        }

        public void AddMissing(ISynchronizerIdList synchronizerIDs)
        {
            foreach (var entry in ((SynchronizerIdList)synchronizerIDs).entries)
                if (!entries.ContainsKey(entry.Key))
                    Set(entry.Key, entry.Value);
        }

        public bool Contains(SynchronizerSettings settings)
        {
            return entries.ContainsKey(settings.Id);
        }

        public string Get(SynchronizerSettings settings)
        {
            string itemId;
            return entries.TryGetValue(settings.Id, out itemId) ? itemId : null;
        }

        private void Set(Guid synchronizerId, string itemId)
        {
            if (entries.ContainsKey(synchronizerId))
                Remove(synchronizerId);
            entries[synchronizerId] = itemId;
            if (ItemAdded != null)
                ItemAdded(itemId);
        }

        private void Remove(Guid synchronizerId)
        {
            var itemId = entries[synchronizerId];
            entries.Remove(synchronizerId);
            if (ItemRemoved != null)
                ItemRemoved(itemId);
        }
    }
}
