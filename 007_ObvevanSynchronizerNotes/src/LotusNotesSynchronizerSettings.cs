/*
 * Settings for the Lotus Notes import: the file path, the tag title and a title filter are edited
 * by the user. The inherited encryption, direction and password settings are fixed to no
 * encryption, import and no password.
 */
using System;
using System.Security;
using Obvevan.Addins.Sdk;
namespace Obvevan.Synchronizer.Notes
{
    public class LotusNotesSynchronizerSettings : SynchronizerSettings
    {
        public LotusNotesSynchronizerSettings(string addInName, Guid id) : base(addInName, id)
        {
        }

        /// <summary>
        /// Path of the iCalendar file that StartSynchronisation opens with a StreamReader.
        /// </summary>
        string _fileName;
        [SynchronizeSettingsAttribute(1, SynchronizeSettingsAttributeType.Editable, "LotusNotesSynchronizerSettings_Filename", "LotusNotesSynchronizerSettings_FilenameTooltip", "LotusNotesSynchronizerSettings_FilenameHint")]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Title of the one tag attached to every imported action.
        /// </summary>
        string _tag;
        [SynchronizeSettingsAttribute(2, SynchronizeSettingsAttributeType.Editable, "LotusNotesSynchronizerSettings_Tag", "LotusNotesSynchronizerSettings_TagTooltip", "LotusNotesSynchronizerSettings_TagHint")]
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Regular expression tested against each event's title; matching events are skipped, and
        /// an empty value disables it.
        /// </summary>
        string _filter;
        [SynchronizeSettingsAttribute(3, SynchronizeSettingsAttributeType.Editable, "LotusNotesSynchronizerSettings_Filter", "LotusNotesSynchronizerSettings_FilterTooltip", "LotusNotesSynchronizerSettings_FilterHint")]
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        /// <summary>
        /// Setters discard the value, so these three getters always return the same fixed result.
        /// </summary>
        [SynchronizeSettingsAttribute]
        public override bool EnableEncryption
        {
            get { return false; }
            set {}
        }

        [SynchronizeSettingsAttribute]
        public override SynchronizerDirectionType SyncDirection
        {
            get { return SynchronizerDirectionType.Import; }
            set {}
        }

        [SynchronizeSettingsAttribute]
        public override string Password
        {
            get { return null; }
            set {}
        }

        public override string GetDescriptionKey()
        {
            return "LotusNotesSynchronizer_Description";
        }
    }
}
