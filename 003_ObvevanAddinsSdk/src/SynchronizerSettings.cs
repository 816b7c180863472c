/*
 * Holds one synchronizer's settings: a fixed add-in name and id from the constructor, and editable
 * options tagged with SynchronizeSettingsAttribute. The password is kept only as StoredPassword, a
 * Base64 string of bytes protected with the Windows data protection API for the current user.
 * Password converts in both directions and is skipped by XmlSerializer, and ConvertString turns
 * text into a typed property value.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Obvevan.Addins.Sdk
{
    public class SynchronizerSettings
    {
        /// <summary>
        /// Its (string, Guid) shape is the one Addin.CreateSettings calls through Activator.
        /// </summary>
        public SynchronizerSettings(string addInName, Guid id)
        {
            Id = id;
            AddInName = addInName;
        }

        public Guid Id { get; private set; }
        public string AddInName { get; private set; }

        [SynchronizeSettings(0, SynchronizeSettingsAttributeType.Editable,
           "SynchronizeSettings_Name",
           "SynchronizeSettings_NameTooltip",
           "SynchronizeSettings_NameHint")]
        public string Name { get; set; }

        [SynchronizeSettings(10, SynchronizeSettingsAttributeType.Editable,
            "SynchronizeSettings_EnableEncryption",
            "SynchronizeSettings_EnableEncryptionTooltip",
            null)]
        public virtual bool EnableEncryption { get; set; }

        [SynchronizeSettings(40, SynchronizeSettingsAttributeType.Editable,
            "SynchronizeSettings_SyncDirection",
            "SynchronizeSettings_SyncDirectionTooltip",
            null)]
        public virtual SynchronizerDirectionType SyncDirection { get; set; }

        /// <summary>
        /// The bare attribute marks it Hide with order 0; unlike Password it is not XmlIgnore, so
        /// XmlSerializer includes it.
        /// </summary>
        [SynchronizeSettings]
        public string StoredPassword { get; set; }

        [SynchronizeSettings(50, SynchronizeSettingsAttributeType.Editable,
            "SynchronizeSettings_AutoSync",
            "SynchronizeSettings_AutoSyncTooltip",
            "SynchronizeSettings_AutoSyncHint")]
        public virtual SynchronizerAutoSyncType AutoSync { get; set; }

        [SynchronizeSettings(60, SynchronizeSettingsAttributeType.Editable,
            "SynchronizeSettings_SkipOnNoConflict",
            "SynchronizeSettings_SkipOnNoConflictTooltip",
            null)]
        public virtual bool SkipOnNoConflict { get; set; }

        [SynchronizeSettings(20, SynchronizeSettingsAttributeType.EditableEx,
            "SynchronizeSettings_Password",
            "SynchronizeSettings_PasswordTooltip",
            "SynchronizeSettings_PasswordHint")]
        [XmlIgnore]
        public virtual string Password
        {
            get
            {
                // Null or empty storage reads as no password, that is null.
                if (string.IsNullOrEmpty(StoredPassword))
                    return null;

                // Invalid Base64 throws FormatException here, outside the try, so the catch below
                // does not handle it.
                var bytes = Convert.FromBase64String(StoredPassword);
                try
                {
                    return UnprotectPassword(bytes);
                }
                catch (CryptographicException)
                {
                    // A password stored before it was protected holds its plain bytes.
                    return Encoding.Default.GetString(bytes, 0, bytes.Length);
                }
            }
            set
            {
                // Null clears the stored value; any other string is protected and then stored as
                // Base64.
                if (value == null)
                {
                    StoredPassword = null;
                    return;
                }

                var bytes = ProtectPassword(value);
                StoredPassword = Convert.ToBase64String(bytes);
            }
        }

        /// <summary>
        /// Protects a password for the current user, so the settings file does not reveal it.
        /// </summary>
        protected static byte[] ProtectPassword(string value)
        {
            // CurrentUser scope means only the same Windows user account can unprotect the bytes;
            // no extra entropy is passed.
            return ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// Reads back a password that ProtectPassword protected; other bytes throw
        /// CryptographicException.
        /// </summary>
        protected static string UnprotectPassword(byte[] bytes)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(bytes, null, DataProtectionScope.CurrentUser));
        }


        public static object ConvertString(Type type, string value)
        {
            // Enums parse by name ignoring case, so "export" gives Export, and comma lists combine
            // flags, so "OnUnlock, OnLock" gives an AutoSync of 3.
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            if (type == typeof(Guid))
                return new Guid(value);

            // Other types convert with the invariant culture, so "1.5" becomes 1.5 for a double in
            // any locale; text that cannot convert throws.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns null here; a subclass can override it to supply a key.
        /// </summary>
        public virtual string GetDescriptionKey()
        {
            return null;
        }
    }
}
