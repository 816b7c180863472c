/*
 * Holds one saved synchronizer configuration for XmlSerializer: name and id become XML attributes,
 * and settings become a list of name-value elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core
{
    public class ConfiguredSyncSave
    {
        private string name;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private Guid id;

        [XmlAttribute("Id")]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Starts empty, so a new instance serializes an empty Settings element and callers can Add
        /// without creating the list.
        /// </summary>
        private List<ConfiguredSyncSaveSetting> settings = new List<ConfiguredSyncSaveSetting>();

        [XmlArray("Settings")]
        [XmlArrayItem("Setting")]
        public List<ConfiguredSyncSaveSetting> Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        private SynchronizerSettings activeSettings;

        /// <summary>
        /// XmlSerializer skips this, so the live settings object is never written or read back;
        /// only Settings persists.
        /// </summary>
        [XmlIgnore]
        public SynchronizerSettings ActiveSettings
        {
            get { return activeSettings; }
            set { activeSettings = value; }
        }
    }
}
