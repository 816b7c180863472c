// Stand-in for Outlook's Application (and its ApplicationClass), NameSpace, Explorer and Selection
// from the Outlook interop assembly: an Outlook running in this process. Every Application talks
// to the one session, as every connection to a running Outlook does. Like Outlook, it keeps its
// folders between runs: in the file Outlook.xml in the per-user application-data folder, read
// when the session is first used and written on each item's Save and Delete.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        private static readonly NameSpace session = new NameSpace();

        public NameSpace Session
        {
            get { return session; }
        }

        /// <summary>
        /// A new, unsaved item; Save puts it into the default folder of its kind.
        /// </summary>
        public object CreateItem(OlItemType itemType)
        {
            switch (itemType)
            {
                case OlItemType.olContactItem:
                    return new ContactItem { Folder = session.GetDefaultFolder(OlDefaultFolders.olFolderContacts) };
                case OlItemType.olTaskItem:
                    return new TaskItem { Folder = session.GetDefaultFolder(OlDefaultFolders.olFolderTasks) };
                default:
                    return new AppointmentItem { Folder = session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar) };
            }
        }

        public Explorer ActiveExplorer()
        {
            return session.Explorer;
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class NameSpace
    {
        private static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Outlook.xml");

        private readonly Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        internal readonly Explorer Explorer = new Explorer();

        /// <summary>
        /// Reads the folders kept in the file, one element per folder holding its items.
        /// </summary>
        public NameSpace()
        {
            if (File.Exists(file))
                foreach (var folder in XElement.Load(file).Elements())
                    folders[(OlDefaultFolders)Enum.Parse(typeof(OlDefaultFolders), folder.Name.LocalName)] = new MAPIFolder(this, folder.Elements());
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            lock (folders)
            {
                MAPIFolder folder;
                if (!folders.TryGetValue(folderType, out folder))
                    folders[folderType] = folder = new MAPIFolder(this, new XElement[0]);
                return folder;
            }
        }

        /// <summary>
        /// Writes every folder to the file.
        /// </summary>
        internal void Save()
        {
            lock (folders)
                new XElement("Outlook", folders.Select(f => new XElement(f.Key.ToString(), f.Value.ToXml()))).Save(file);
        }

        /// <summary>
        /// A fresh copy of the saved item, changes to it counting only once it is saved; null when
        /// no saved item has that id.
        /// </summary>
        public object GetItemFromID(string entryIDItem, object entryIDStore = null)
        {
            lock (folders)
            {
                foreach (var folder in folders.Values)
                {
                    var item = folder.Find(entryIDItem);
                    if (item != null)
                        return item.Copy();
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The explorer window; with no window shown here, nothing is ever selected in it.
    /// </summary>
    public class Explorer
    {
        private readonly Selection selection = new Selection();

        public Selection Selection
        {
            get { return selection; }
        }
    }

    public class Selection
    {
        private readonly List<object> items = new List<object>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// One-based, as Outlook's collections are.
        /// </summary>
        public object this[object index]
        {
            get { return items[(int)index - 1]; }
        }
    }
}
