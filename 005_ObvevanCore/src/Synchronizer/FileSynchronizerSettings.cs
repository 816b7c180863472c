/*
 * Holds the data file path and the backup switch that FileSynchronizer reads through its Settings
 * property. The SynchronizeSettings attributes mark both properties as editable, give their order
 * (1, then 2) and name their text keys.
 */
namespace Obvevan.Core.Synchronizer
{
    using Obvevan.Addins.Sdk;

    public class FileSynchronizerSettings : SynchronizerSettings
    {
        public FileSynchronizerSettings(string addInName, System.Guid id) : base(addInName, id)
        {
        }

        private string _fileName;

        [SynchronizeSettings(1, SynchronizeSettingsAttributeType.Editable, "FileSynchronizerSettings_Filename", "FileSynchronizerSettings_FilenameTooltip", "FileSynchronizerSettings_FilenameHint")]
        public string FileName
        {
            get { return this._fileName; }
            set { this._fileName = value; }
        }

        private bool _createFileBackup;

        /// <summary>
        /// Passing null here gives this setting no hint key, while FileName has one.
        /// </summary>
        [SynchronizeSettings(2, SynchronizeSettingsAttributeType.Editable, "FileSynchronizerSettings_CreateFileBackup", "FileSynchronizerSettings_CreateFileBackupTooltip", null)]
        public bool CreateFileBackup
        {
            get { return this._createFileBackup; }
            set { this._createFileBackup = value; }
        }

        public override string GetDescriptionKey()
        {
            return "FileSynchronizerSettings_Description";
        }
    }
}
