/*
 * Holds the FTP synchronizer's settings: URL, user name, password and passive-mode flag, each
 * marked with SynchronizeSettingsAttribute. The password lives in one field, _ftpPassword. It is
 * reached through FtpPassword, which XML serialization skips, and through StoredFtpPassword, which
 * carries it in encoded form.
 */
using System;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;

namespace Obvevan.Synchronizer.Ftp
{
    public class FtpSynchronizerSettings : SynchronizerSettings
    {
        public FtpSynchronizerSettings(string addInName, Guid id) : base(addInName, id)
        {
        }

        /// <summary>
        /// These are plain backing fields, and FtpSynchronizer casts Settings to this type and
        /// reads them each time it builds a request.
        /// </summary>
        private string _url;
        private string _userName;
        private string _ftpPassword;
        private bool _passiveMode;

        [SynchronizeSettingsAttribute(1, SynchronizeSettingsAttributeType.Editable, "FtpSynchronizerSettings_Url", "FtpSynchronizerSettings_UrlTooltip", "FtpSynchronizerSettings_UrlHint")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        [SynchronizeSettingsAttribute(2, SynchronizeSettingsAttributeType.Editable, "FtpSynchronizerSettings_Username", "FtpSynchronizerSettings_UsernameTooltip", "FtpSynchronizerSettings_UsernameHint")]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Not saved as it is: StoredFtpPassword saves it. A settings file that still holds it
        /// plain sets it here when read.
        /// </summary>
        [SynchronizeSettingsAttribute(3, SynchronizeSettingsAttributeType.Editable, "FtpSynchronizerSettings_FtpPassword", "FtpSynchronizerSettings_FtpPasswordTooltip", "FtpSynchronizerSettings_FtpPasswordHint")]
        [XmlIgnore]
        public string FtpPassword
        {
            get { return _ftpPassword; }
            set { _ftpPassword = value; }
        }

        /// <summary>
        /// FtpPassword protected for the current user, so the settings file does not reveal it.
        /// </summary>
        [SynchronizeSettingsAttribute]
        public string StoredFtpPassword
        {
            // Null stays null; otherwise the password goes through ProtectPassword and the
            // resulting bytes become a Base64 string for storage.
            get { return _ftpPassword == null ? null : Convert.ToBase64String(ProtectPassword(_ftpPassword)); }
            // The setter reverses the getter: Base64 decode, then UnprotectPassword. It writes the
            // same field that FtpPassword returns.
            set { _ftpPassword = value == null ? null : UnprotectPassword(Convert.FromBase64String(value)); }
        }

		[SynchronizeSettingsAttribute(25, SynchronizeSettingsAttributeType.Editable, "FtpSynchronizerSettings_PassivMode", "FtpSynchronizerSettings_PassivModeTooltip", null)]
		public bool PassivMode
		{
			get { return _passiveMode; }
			set { _passiveMode = value; }
		}


        public override string GetDescriptionKey()
        {
			// Returns a key, not display text.
			return "FtpSynchronizerSettings_AddinName";
        }
    }
}
