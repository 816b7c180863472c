/*
 * Holds the Outlook synchronizer's settings: a free-text holiday tag and a combination of item
 * kinds to sync, both marked with the SynchronizeSettings attribute as editable. The inherited
 * encryption and password settings are overridden, so encryption always reads false and the
 * password always reads null.
 */
using System;
using Obvevan.Addins.Sdk;

namespace Obvevan.Synchronizer.Outlook
{
    public class OutlookSynchronizerSettings : SynchronizerSettings
    {
        public OutlookSynchronizerSettings(string addInName, Guid id) : base(addInName, id)
        {
        }

        private string _holidayTag;
        /// <summary>
        /// Defaults to None (0), so no item kinds are selected until a value is assigned.
        /// </summary>
        private OutlookSyncItemsType _outlookItemsType;

        [SynchronizeSettings(1, SynchronizeSettingsAttributeType.Editable, "OutlookSynchronizerSettings_HolidayTag", "OutlookSynchronizerSettings_HolidayTagTooltip", "OutlookSynchronizerSettings_HolidayTagHint")]
        public string HolidayTag
        {
            get
            {
                return this._holidayTag;
            }
            set
            {
                this._holidayTag = value;
            }
        }

        [SynchronizeSettings(2, SynchronizeSettingsAttributeType.Editable, "OutlookSynchronizerSettings_ItemsToSync", "OutlookSynchronizerSettings_ItemsToSyncTooltip", "OutlookSynchronizerSettings_ItemsToSyncHint")]
        public OutlookSyncItemsType ItemsTypeToSync
        {
            get
            {
                return this._outlookItemsType;
            }
            set
            {
                this._outlookItemsType = value;
            }
        }

        [SynchronizeSettings]
        public override bool EnableEncryption
        {
            get
            {
                return false;
            }
            // The assigned value is discarded, so the getter keeps returning false.
            set
            {

            }
        }

        [SynchronizeSettings]
        public override string Password
        {
            get
            {
                return null;
            }
            // The assigned value is discarded, so the getter keeps returning null.
            set
            {

            }
        }

        public override string GetDescriptionKey()
        {
            return "OutlookSynchronizerSettings_Description";
        }
    }
}
