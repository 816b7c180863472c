/*
 * Base for synchronizers that keep their data as named streams, with the stream operations
 * supplied by subclasses. The constructor obtains an IStreamSynchronizerHelper from
 * InstanceCreator and points its Base back at this instance. The session, item, conflict and
 * reference-data members then forward to that helper. Configure also keeps the settings and the
 * continue handler here, while RemoteTranslationKey and IgnoreMissingDeleted return fixed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;

namespace Obvevan.Addins.Sdk
{
    public abstract class StreamSynchronizerBase : ISynchronizer, IReferenceDataSynchronizer
    {
        /// <summary>
        /// Readonly and set once in the constructor; all forwarding goes through it.
        /// </summary>
        private readonly IStreamSynchronizerHelper helper;

        #region Access

        /// <summary>
        /// Storage operations a subclass implements over named streams; the helper holds this
        /// instance through its Base reference.
        /// </summary>
        public abstract Stream ReadToMemoryStream(string streamName);
        public abstract void WriteMemoryStream(string streamName, Stream stream);
        public abstract bool CanRead(string streamName);
        public abstract void DeleteStream(string streamName);
        public abstract void MoveStream(string streamName, string targetName);
      public abstract string GetDataStreamName();
        public abstract string GetReferenceStreamName(IReference reference);

        #endregion

       /// <summary>
       /// InstanceCreator.Instance must be set before any subclass is built, or Create throws. Base
       /// is assigned while the subclass constructor body has not yet run.
       /// </summary>
       protected StreamSynchronizerBase()
       {
          helper = InstanceCreator.Create<IStreamSynchronizerHelper>();
          helper.Base = this;
          RetryCount = 0;
          RetryDelay = 100;
       }
        public SynchronizerSettings Settings { get; set; }

        #region IReferenceDataSynchronizer Members

        public void StartReferenceDataSynchronisation(bool readRequired, SecureString readPassword)
        {
           helper.StartReferenceDataSynchronisation(readRequired, readPassword);
        }

        public void StopReferenceDataSynchronisation(bool abort)
        {
           helper.StopReferenceDataSynchronisation(abort);
        }

        public void DeleteReferenceData(IReference reference)
        {
           helper.DeleteReferenceData(reference);
        }

        public ReferenceData LoadReferenceData(IReference reference)
        {
           return helper.LoadReferenceData(reference);
        }

        public void SaveReferenceData(IReference reference, byte[] data)
        {
           helper.SaveReferenceData(reference, data);
        }

        #endregion

        #region ISynchronizer Members

        public bool CanProcessConflict(ISynchronisationConflict conflict)
        {
           return helper.CanProcessConflict(conflict);
        }

        /// <summary>
        /// An override that skips this base call leaves Settings, ContinueHandler and the helper
        /// unconfigured.
        /// </summary>
        public virtual void Configure(SynchronizerSettings synchronizerSettings,Func<string, bool> continueHandler)
        {
            ContinueHandler = continueHandler;
            Settings = synchronizerSettings;
            helper.Configure(synchronizerSettings, continueHandler);
        }
        public SynchronizerDirectionType SupportedSyncDirection
        {
           get { return helper.SupportedSyncDirection; }
        }

        /// <summary>
        /// Virtual, so a subclass can wrap the helper's session start and stop with steps of its
        /// own.
        /// </summary>
        public virtual void StartSynchronisation(bool readRequired, SecureString readPassword)
        {
           helper.StartSynchronisation(readRequired, readPassword);
        }

        public virtual void StopSynchronisation(bool abort)
        {
           helper.StopSynchronisation(abort);
        }

        public IEnumerable<IItemBase> ReadItems(IEnumerable<IItemBase> knownItems, bool buildValidSubEntries)
        {
           return helper.ReadItems(knownItems, buildValidSubEntries);
        }

        public void AddItem(IItemBase item)
        {
           helper.AddItem(item);
        }

        public void RemoveItem(IItemBase item)
        {
           helper.RemoveItem(item);
        }

        /// <summary>
        /// The arguments reach the helper in the order given; ISynchronizer names this pair newItem
        /// and oldItem.
        /// </summary>
        public void UpdateItem(IItemBase source, IItemBase destination)
        {
           helper.UpdateItem(source, destination);
        }
        #endregion
        public Func<string, bool> ContinueHandler { get; set; }

        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }

        #region ISynchronizerBase Members

        public string RemoteTranslationKey
        {
            get
            {
                // A fixed key, the same for every instance.
                return "StreamSynchronizerBase_Remote";
            }
        }

        /// <summary>
        /// Always false for stream synchronizers.
        /// </summary>
        public bool IgnoreMissingDeleted { get { return false; }}

        #endregion
    }
}
