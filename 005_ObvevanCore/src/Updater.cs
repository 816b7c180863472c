using System;
using System.IO;
using System.Net;
using System.Xml;
using Obvevan.Addins.Sdk;
using System.Reflection;
using Obvevan.Core.Poco;

/// <summary>
/// Provides the namespace for Obvevan core library.
/// </summary>
namespace Obvevan.Core
{
    /// <summary>
    /// Encapsulates all update functions.
    /// </summary>
    public class Updater
    {
        private readonly Settings _settings;
        private Version _version;
        private string _updateUrl;
        private Version _betaVersion;
        private string _betaUrl;
        private string _infoUrl;

        /// <summary>
        /// Initializes the updater.
        /// </summary>
        public Updater(Settings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Gets or sets the latest released version.
        /// </summary>
        public Version Version { get => _version; set => _version = value; }

        internal string GetStableUrl() => _updateUrl;

        internal void SetStableUrl(string value) => _updateUrl = value;

        /// <summary>
        /// Gets the beta version.
        /// </summary>
        public Version BetaVersion { get => _betaVersion; set => _betaVersion = value; }

        internal string GetBetaUrl() => _betaUrl;

        internal void SetBetaUrl(string value) => _betaUrl = value;

        internal string GetInfoUrl() => _infoUrl;

        internal void SetInfoUrl(string value) => _infoUrl = value;

        /// <summary>
        /// The running version.
        /// </summary>
        /// <returns></returns>
        public Version GetCurrentVersion()
        {
            // This is the version of the assembly holding Updater, which need not be the host
            // executable's version.
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// Requests the latest version information from the update server.
        /// </summary>
        public void Search()
        {
            // A failed search leaves no answer of an earlier one behind.
            Version = null;
            SetStableUrl(null);

            BetaVersion = null;
            SetBetaUrl(null);

            var client = new WebClient();

            // The server is told this installation's ObvevanId and the running version. A failed
            // download throws here, leaving all four results null.
            var data = client.DownloadData(_settings.UpdateUrl + @"?u=" + _settings.ObvevanId + @"&v=" + GetCurrentVersion());
            if (data == null || data.Length == 0)
                throw new ObvevanException("Updater_Invalid_Data_Message");
            var stream = new MemoryStream(data);


            var textReader = new XmlTextReader(stream);
            // External references in the response are not resolved.
            textReader.XmlResolver = null;

            while (textReader.Read())
            {
                if (textReader.Name == "rss")
                {
                    // Only elements after an "rss" node are read. This inner loop consumes the
                    // rest of the document, so the outer loop then ends.
                    while (textReader.Read())
                    {
                        if (!textReader.IsStartElement()) continue;
                        // These checks are not else-if. ReadElementContentAsString leaves the
                        // reader on the following node, and the later checks in the same pass
                        // still see it.
                        if (textReader.Name == "LatestVersion")
                        {
                            // A malformed version string throws and ends the search, keeping
                            // whatever was set before it.
                            Version = new Version(textReader.ReadElementContentAsString());
                        }
                        if (textReader.Name == "LatestVersionDownloadUrl")
                        {
                            SetStableUrl(textReader.ReadElementContentAsString());
                        }
                        if (textReader.Name == "LatestBetaVersion")
                        {
                            BetaVersion = new Version(textReader.ReadElementContentAsString());
                        }
                        if (textReader.Name == "LatestBetaVersionDownloadUrl")
                        {
                            SetBetaUrl(textReader.ReadElementContentAsString());
                        }

                    }
                }
            }

            textReader.Close();
        }

        /// <summary>
        /// Gets a value indicating whether a new version is available for download.
        /// </summary>
        public bool IsNewVersionAvailable()
        {

            // Example: running 1.2 with Version 1.3 gives true whatever the beta setting. With
            // Version 1.2 and BetaVersion 1.3, the result is CheckForBetaVersion.
            return (Version != null && GetCurrentVersion() < Version)
            ? true
            : (BetaVersion != null && GetCurrentVersion() < BetaVersion)
                ? _settings.CheckForBetaVersion : false;

        }

        /// <summary>
        /// Gets a value indicating whether a new beta is available for download.
        /// </summary>
        public bool IsNewBetaAvailable()
        {

            // A beta counts only if it is newer than both the stable release and the running
            // build. Example: stable 2.0 with beta 1.9 gives false even when 1.5 is running.
            var res = Version != null && BetaVersion != null &&
                Version < BetaVersion && GetCurrentVersion() < BetaVersion;

            return _settings.CheckForBetaVersion ? res : false;
        }

        /// <summary>
        /// Gets a value indicating whether update information is valid.
        /// </summary>
        public bool IsInformationValid()
        {
            return Version != null;
        }

        /// <summary>
        /// Gets a value indicating whether we can download the the new version and launch the setup.
        /// </summary>
        public bool IsUpdatePossible()
        {
            // The application folder must be writable, and an unins000.exe in it rules out
            // updating from here.
            return (PathEx.CanWriteToDirectory(PathEx.GetApplicationPath())) &&
                !File.Exists(Path.Combine(PathEx.GetApplicationPath(), "unins000.exe"));

        }


        /// <summary>
        /// Downloads the update to the given directory. 
        /// </summary>
        public string DownloadUpdate(string setupDir)
        {
            var client = new WebClient();

            // The beta URL is chosen only when IsNewBetaAvailable is true, which also needs
            // CheckForBetaVersion. Search must have stored a URL first, because a null URL makes
            // Path.Combine throw.
            var url = IsNewBetaAvailable() ? GetBetaUrl() : GetStableUrl();
            // The saved file takes its name from the last segment of the URL.
            var filename = Path.GetFileName(url);
            var file = Path.Combine(setupDir, filename);

            client.DownloadFile(url, file);

            return file;
        }

    }
}
