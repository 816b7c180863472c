// Stand-in for Outlook's Application (and its ApplicationClass), NameSpace, Explorer and Selection
// from the Outlook interop assembly: an in-memory Outlook running in this process. Every
// Application talks to the one session, as every connection to a running Outlook does.
using System.Collections.Generic;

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
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        internal readonly Explorer Explorer = new Explorer();

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            lock (folders)
            {
                MAPIFolder folder;
                if (!folders.TryGetValue(folderType, out folder))
                    folders[folderType] = folder = new MAPIFolder();
                return folder;
            }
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
