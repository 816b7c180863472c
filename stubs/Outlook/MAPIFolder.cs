// Stand-in for Outlook's MAPIFolder from the Outlook interop assembly: a folder that keeps its
// saved items in memory and has its session write them to the file on each change.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Subfolders are not made here, so Folders stays empty.
    /// </summary>
    public class MAPIFolder
    {
        private readonly List<OutlookItem> items = new List<OutlookItem>();
        private readonly List<MAPIFolder> folders = new List<MAPIFolder>();
        private readonly NameSpace session;

        internal MAPIFolder(NameSpace session, IEnumerable<XElement> savedItems)
        {
            this.session = session;
            foreach (var savedItem in savedItems)
            {
                var item = OutlookItem.FromXml(savedItem);
                item.Folder = this;
                items.Add(item);
            }
        }

        public IEnumerable Folders
        {
            get { return folders; }
        }

        /// <summary>
        /// Copies of the saved items, so reading one and closing it without saving changes nothing.
        /// </summary>
        public IEnumerable Items
        {
            get
            {
                lock (items)
                    return items.Select(i => i.Copy()).ToList();
            }
        }

        internal OutlookItem Find(string entryID)
        {
            lock (items)
                return items.FirstOrDefault(i => i.EntryID == entryID);
        }

        internal void Store(OutlookItem item)
        {
            lock (items)
            {
                items.RemoveAll(i => i.EntryID == item.EntryID);
                items.Add(item.Copy());
            }
            session.Save();
        }

        internal void Remove(string entryID)
        {
            lock (items)
                items.RemoveAll(i => i.EntryID == entryID);
            session.Save();
        }

        internal List<XElement> ToXml()
        {
            lock (items)
                return items.Select(i => i.ToXml()).ToList();
        }
    }
}
