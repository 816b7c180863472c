/*
 * Splits the synchronizer contracts into three. ISynchronizerBase covers configuration and
 * direction. ISynchronizer adds a start-stop session that reads, adds, removes and updates items
 * and judges conflicts. IReferenceDataSynchronizer adds a session that deletes, loads and saves
 * reference data. ISynchronisationConflict pairs a local item with an external one, and
 * StreamSynchronizerBase implements both session contracts.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace Obvevan.Addins.Sdk
{
    public interface ISynchronizerBase
    {
        string RemoteTranslationKey { get; }
        void Configure(SynchronizerSettings settings, Func<string, bool> continueHandler);
        SynchronizerDirectionType SupportedSyncDirection { get; }
    }

    public interface ISynchronizer : ISynchronizerBase
    {
        void StartSynchronisation(bool readRequired, SecureString readPassword);
        void StopSynchronisation(bool abort);
        IEnumerable<IItemBase> ReadItems(IEnumerable<IItemBase> knownItems, bool buildValidSubEntries);
        void AddItem(IItemBase item);
        void RemoveItem(IItemBase item);
        /// <summary>
        /// StreamSynchronizerBase names these source and destination and passes them on in this
        /// order.
        /// </summary>
        void UpdateItem(IItemBase newItem, IItemBase oldItem);
        bool CanProcessConflict(ISynchronisationConflict conflict);
        bool IgnoreMissingDeleted { get; }
    }

    public interface ISynchronisationConflict
    {
        IItemBase LocalItem { get; }
        IItemBase ExternalItem { get; }
        bool ExternalMissing { get; }
    }

    public interface IReferenceDataSynchronizer : ISynchronizerBase
    {
        void StartReferenceDataSynchronisation(bool readRequired, SecureString readPassword);
        void StopReferenceDataSynchronisation(bool abort);
        void DeleteReferenceData(IReference reference);
        ReferenceData LoadReferenceData(IReference reference);
        void SaveReferenceData(IReference reference, byte[] data);
    }
}
