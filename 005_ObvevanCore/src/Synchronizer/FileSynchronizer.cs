/*
 * Reads, writes, deletes and moves synchronizer data as files on disk, with the data file's path
 * taken from FileSynchronizerSettings. When backups are enabled, WriteMemoryStream first renames
 * the existing file to a dated backup and prunes older backups, then writes the new content under
 * the original name. Reference descriptions are stored as separate XML files in a References
 * folder beside the data file, and that folder is created when it is first needed.
 */
namespace Obvevan.Core.Synchronizer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Obvevan.Addins.Sdk;
    using System.IO;
    using System.Globalization;

    [Addin("File Synchronizer", typeof(FileSynchronizerSettings))]
    public class FileSynchronizer : StreamSynchronizerBase
    {
        public override Stream ReadToMemoryStream(string streamName)
        {
            Stream inStream = null;
            Stream outStream = new MemoryStream();
            try
            {
                // FileShare.Read lets other readers keep the file open while it is copied, and the
                // finally block closes the file even if the copy throws.
                inStream = new FileStream(streamName, FileMode.Open, FileAccess.Read, FileShare.Read);
                inStream.CopyTo(outStream, true);
                return outStream;
            }
            finally
            {
                if (inStream != null) inStream.Close();
            }
        }

        public override void WriteMemoryStream(string streamName, Stream stream)
        {
            FileSynchronizerSettings settings = (FileSynchronizerSettings)this.Settings;
            if (settings.CreateFileBackup && File.Exists(streamName))
            {
                FileInfo fi = new FileInfo(streamName);
                DirectoryInfo di = fi.Directory;
                string name = Path.GetFileNameWithoutExtension(fi.Name), extension = Path.GetExtension(streamName);
                // The wildcard can also match other files, so the filter below keeps only names
                // shaped exactly as name + ".0" + eight characters + extension.
                var backupFiles = di.GetFiles(name + ".0*" + extension);

                // The length check guards the Substring: ".0" plus eight characters adds 10 to the
                // name's length. Ordering by name is chronological because the suffix is yyyyMMdd.
                var backups = backupFiles.Where(m => { if (m.Name.Length < name.Length + 10) return false; var p = m.Name.Substring(name.Length + 2, 8); return m.Name == name + ".0" + p + extension; }).OrderBy(m => m.Name);
                int cnt = backups.Count();
                // This deletes the oldest backups until 13 remain, before today's backup is added;
                // for example, with 15 backups the first 2 are deleted.
                for (int i = 0; i < cnt - 13; i++)
                {
                    backups.ElementAt(i).Delete();
                }

                // InvariantCulture keeps the digits and the format the same on every machine, so
                // that suffixes sort and match the filter above.
                string dateSuffix = string.Format(CultureInfo.InvariantCulture, ".0{0:yyyyMMdd}", DateTime.Today);

                string fpath = Path.Combine(di.FullName, Path.GetFileNameWithoutExtension(streamName) + dateSuffix + extension);
                // File.Move throws if the target exists, so an earlier backup made on the same day
                // is replaced.
                if (File.Exists(fpath))
                {
                    File.Delete(fpath);
                }
                File.Move(streamName, fpath);
            }
            Stream outStream = null;
            try
            {
                // After a backup move the original path no longer exists; FileMode.Create creates
                // the file or truncates any existing one.
                outStream = new FileStream(streamName, FileMode.Create);
                stream.CopyTo(outStream, false);
            }
            finally
            {
                if (outStream != null) outStream.Close();
            }
        }

        /// <summary>
        /// Returns true if the file exists and false if it is missing but its directory exists. It
        /// throws if the directory is missing, and the message differs by whether the root exists.
        /// An ArgumentException, such as one caused by an invalid path, also gives false.
        /// </summary>
        public override bool CanRead(string streamName)
        {
            try
            {
                var stfile = new FileInfo(streamName);
                if (!stfile.Exists)
                {
                    if (!stfile.Directory.Exists)
                    {
                        if (!stfile.Directory.Root.Exists)
                        {
                            throw new ObvevanException("StreamFileDirectoryNotExists" + stfile);
                        }
                        throw new ObvevanException("StreamFileNotExists" + stfile);
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public override void DeleteStream(string streamName)
        {
            File.Delete(streamName);
        }

        public override void MoveStream(string streamName, string targetName)
        {
            File.Move(streamName, targetName);
        }

        public override string GetDataStreamName()
        {
            FileSynchronizerSettings settings = (FileSynchronizerSettings)this.Settings;
            return PathEx.GetFullPath(settings.FileName);
        }

        public override string GetReferenceStreamName(IReference reference)
        {
            // Calling this may create the References directory as a side effect.
            return Path.Combine(GetReferenceDirectory(this.Settings).FullName, reference.DataKey + "_description.xml");
        }
        private static DirectoryInfo GetReferenceDirectory(SynchronizerSettings synchronizerSettings)
        {
            FileSynchronizerSettings settings = (FileSynchronizerSettings)synchronizerSettings;
            string filename = PathEx.GetFullPath(settings.FileName);
            DirectoryInfo result = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(filename), "References"));

            if (!result.Exists)
            {
                result.Create();
            }
            return result;
        }
    }
}
