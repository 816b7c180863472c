// Stand-in for Outlook's item types from the Outlook interop assembly (ContactItem, TaskItem,
// AppointmentItem, MailItem with their _X interfaces, Attachment, PropertyAccessor): plain
// in-memory items. An item is a copy; Save writes it into its folder, Delete removes it there.
// In the session's file an item is one element named by its type, holding its set properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public abstract class OutlookItem
    {
        internal MAPIFolder Folder;

        public string EntryID { get; private set; }
        public DateTime CreationTime { get; private set; }
        public DateTime LastModificationTime { get; private set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        private string categories;

        /// <summary>
        /// An empty string clears the categories; an item without categories reads as null.
        /// </summary>
        public string Categories
        {
            get { return categories; }
            set { categories = string.IsNullOrEmpty(value) ? null : value; }
        }

        public OlImportance Importance { get; set; }

        protected OutlookItem()
        {
            Importance = OlImportance.olImportanceNormal;
        }

        public void Save()
        {
            if (EntryID == null)
            {
                EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
                CreationTime = DateTime.Now;
            }
            LastModificationTime = DateTime.Now;
            Folder.Store(this);
        }

        public void Delete()
        {
            if (EntryID != null)
                Folder.Remove(EntryID);
        }

        /// <summary>
        /// olSave saves the item; olDiscard drops the unsaved changes, which live only in this copy.
        /// </summary>
        public void Close(OlInspectorClose saveMode)
        {
            if (saveMode == OlInspectorClose.olSave)
                Save();
        }

        internal OutlookItem Copy()
        {
            return (OutlookItem)MemberwiseClone();
        }

        /// <summary>
        /// A private setter is found only on the property as its declaring type has it.
        /// </summary>
        internal XElement ToXml()
        {
            return new XElement(GetType().Name, GetType().GetProperties().Select(p => p.DeclaringType.GetProperty(p.Name))
                .Where(p => p.CanWrite && p.GetValue(this, null) != null)
                .Select(p => new XElement(p.Name, p.GetValue(this, null))));
        }

        internal static OutlookItem FromXml(XElement element)
        {
            var item = (OutlookItem)Activator.CreateInstance(Type.GetType(typeof(OutlookItem).Namespace + "." + element.Name.LocalName));
            foreach (var value in element.Elements())
            {
                var property = item.GetType().GetProperty(value.Name.LocalName);
                property = property.DeclaringType.GetProperty(property.Name);
                var type = property.PropertyType;
                property.SetValue(item, type.IsEnum ? Enum.Parse(type, value.Value)
                    : type == typeof(DateTime) ? XmlConvert.ToDateTime(value.Value, XmlDateTimeSerializationMode.RoundtripKind)
                    : Convert.ChangeType(value.Value, type), null);
            }
            return item;
        }
    }

    public abstract class _ContactItem : OutlookItem
    {
        private readonly List<Attachment> attachments = new List<Attachment>();

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }

        public IEnumerable<Attachment> Attachments
        {
            get { return attachments; }
        }

        public bool HasPicture
        {
            get { return attachments.Any(a => a.IsContactPhoto); }
        }
    }

    public class ContactItem : _ContactItem
    {
    }

    public abstract class _TaskItem : OutlookItem
    {
        /// <summary>
        /// Outlook's "no date" is 4501-01-01.
        /// </summary>
        public DateTime DueDate { get; set; }
        public OlTaskStatus Status { get; set; }
        public bool Complete { get; set; }

        protected _TaskItem()
        {
            DueDate = new DateTime(4501, 1, 1);
        }
    }

    public class TaskItem : _TaskItem
    {
    }

    public abstract class _AppointmentItem : OutlookItem
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool ReminderSet { get; set; }
    }

    public class AppointmentItem : _AppointmentItem
    {
    }

    public abstract class _MailItem : OutlookItem
    {
        /// <summary>
        /// Writes the subject and the body as text, whatever the format asked for.
        /// </summary>
        public void SaveAs(string path, OlSaveAsType type)
        {
            File.WriteAllText(path, Subject + Environment.NewLine + Environment.NewLine + Body);
        }
    }

    /// <summary>
    /// There is no window to show a mail in here, so Display shows nothing.
    /// </summary>
    public class MailItem : _MailItem
    {
        public void Display(bool modal)
        {
        }
    }

    public class Attachment
    {
        private readonly byte[] data;

        internal Attachment(byte[] data, bool isContactPhoto)
        {
            this.data = data;
            PropertyAccessor = new PropertyAccessor(new Dictionary<string, object> { { "Attachment.IsContactPhoto", isContactPhoto } });
        }

        internal bool IsContactPhoto
        {
            get { return (bool)PropertyAccessor.GetProperty("Attachment.IsContactPhoto"); }
        }

        public PropertyAccessor PropertyAccessor { get; private set; }

        public void SaveAsFile(string path)
        {
            File.WriteAllBytes(path, data);
        }
    }

    public class PropertyAccessor
    {
        private readonly IDictionary<string, object> properties;

        internal PropertyAccessor(IDictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object GetProperty(string schemaName)
        {
            object value;
            if (!properties.TryGetValue(schemaName, out value))
                throw new COMException("The property \"" + schemaName + "\" is unknown or cannot be found.");
            return value;
        }
    }
}
