using System;
using System.Linq;
using System.Security;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core
{
    /// <summary>
    /// Holds a synchronizer as configured at run time; add-in, settings and id are set only through
    /// internal setters, so outside code can read them but not replace them.
    /// </summary>
    public class ConfiguredSynchronizer
    {
        public ConfiguredSynchronizer()
        {
        }

        /// <summary>
        /// A new entry for the add-in with a new id and the add-in's own settings for that id.
        /// </summary>
        public ConfiguredSynchronizer(Addin<ISynchronizer, SynchronizerSettings> addin)
            : this(addin, null)
        {
        }

        /// <summary>
        /// An entry for the add-in with the given settings and their id (a new id when they have
        /// none), or with a new id and the add-in's own settings for it when none are given.
        /// </summary>
        public ConfiguredSynchronizer(Addin<ISynchronizer, SynchronizerSettings> addin, SynchronizerSettings settings)
        {
            SetSynchronizerAddin(addin);
            Name = addin.Name;
            SetId(settings == null || settings.Id == Guid.Empty ? Guid.NewGuid() : settings.Id);
            SetSynchronizerSettings(settings ?? addin.CreateSettings(Id));
        }

        private Addin<ISynchronizer, SynchronizerSettings> synchronizer;

        public Addin<ISynchronizer, SynchronizerSettings> Synchronizer
        {
            get
            {
                return synchronizer;
            }
        }

        internal void SetSynchronizerAddin(Addin<ISynchronizer, SynchronizerSettings> value)
        {
            synchronizer = value;
        }

        private SynchronizerSettings settings;

        public SynchronizerSettings Settings
        {
            get
            {
                return settings;
            }
        }

        internal void SetSynchronizerSettings(SynchronizerSettings value)
        {
            settings = value;
        }

        private Guid id;

        public Guid Id
        {
            get
            {
                return id;
            }
        }

        internal void SetId(Guid value)
        {
            id = value;
        }

        /// <summary>
        /// The password entered for this synchronizer, held in memory only.
        /// </summary>
        private SecureString password;

        public SecureString Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }
        private string name;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// Settings is read in both branches, so calling this before settings are assigned throws;
        /// the add-in's name is used when one is set, otherwise this entry's own Name.
        /// </summary>
        public override string ToString()
        {
            if (this.Synchronizer != null)
            {
                return this.Settings.Name + StringTable.Lookup(-629295980) + Synchronizer.Name + StringTable.Lookup(-629295953);
            }
            else
            {
                return this.Settings.Name + StringTable.Lookup(-629295980) + Name + StringTable.Lookup(-629293613);
            }
        }

    }
}
