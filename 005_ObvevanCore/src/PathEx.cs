using System;
using System.IO;

namespace Obvevan
{
    /// <summary>
    /// The places of the program's files. Data and settings live in the user's application-data
    /// folder; relative file names are taken from there.
    /// </summary>
    public static class PathEx
    {
        /// <summary>
        /// The user's data folder, created if missing.
        /// </summary>
        public static string GetWorkingDirectory()
        {
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obvevan");
            Directory.CreateDirectory(directory);
            return directory;
        }

        public static string GetSettingsFile()
        {
            return GetFullPath("Settings.xml");
        }

        /// <summary>
        /// A relative name is taken from the data folder; a rooted one stays as it is.
        /// </summary>
        public static string GetFullPath(string filename)
        {
            return Path.Combine(GetWorkingDirectory(), filename);
        }

        public static string GetApplicationPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static bool CanWriteToDirectory(string directory)
        {
            try
            {
                var file = Path.Combine(directory, Guid.NewGuid() + ".tmp");
                File.WriteAllText(file, string.Empty);
                File.Delete(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
