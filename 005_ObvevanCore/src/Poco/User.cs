using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A contact.
    /// </summary>
    [Serializable]
    public class User : TaggedItem, IContact
    {
        private Guid? id;
        private string firstname;
        private string lastname;
        private string company;
        private string privatePhone;
        private string privateFax;
        private string businessPhone;
        private string businessFax;
        private string mobilePhone;
        private IReference imageRaw;
        private IContactGroup contactGroup;
        private ActionPriorityType priority;
        private UserType type;
        private DateTime lastContact;
        private string notes;
        private readonly ObservableList<string> eMails = new ObservableList<string>();

        public User()
        {
            // Each address added or removed is reported as a child change of EMails, as Tags are.
            eMails.ItemAdded += mail => OnChildAdded(nameof(EMails), mail);
            eMails.ItemRemoved += mail => OnChildRemoved(nameof(EMails), mail);
        }

        [Synchronize(SynchronizeAttributeType.Key), NotifyPropertyChanged]
        public Guid? Id { get { return id; } set { SetProperty(ref id, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Firstname { get { return firstname; } set { SetProperty(ref firstname, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Lastname { get { return lastname; } set { SetProperty(ref lastname, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Company { get { return company; } set { SetProperty(ref company, value); } }

        [Synchronize]
        public IList<string> EMails
        {
            get { return eMails; }
        }

        [Synchronize, NotifyPropertyChanged]
        public string PrivatePhone { get { return privatePhone; } set { SetProperty(ref privatePhone, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string PrivateFax { get { return privateFax; } set { SetProperty(ref privateFax, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string BusinessPhone { get { return businessPhone; } set { SetProperty(ref businessPhone, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string BusinessFax { get { return businessFax; } set { SetProperty(ref businessFax, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string MobilePhone { get { return mobilePhone; } set { SetProperty(ref mobilePhone, value); } }

        [Synchronize, NotifyPropertyChanged]
        public IReference ImageRaw { get { return imageRaw; } set { SetProperty(ref imageRaw, value); } }

        public string Fullname
        {
            get { return (Firstname + " " + Lastname).Trim(); }
        }

        [Synchronize, NotifyPropertyChanged]
        public IContactGroup ContactGroup { get { return contactGroup; } set { SetProperty(ref contactGroup, value); } }

        [Synchronize, NotifyPropertyChanged]
        public ActionPriorityType Priority { get { return priority; } set { SetProperty(ref priority, value); } }

        [Synchronize, NotifyPropertyChanged]
        public UserType Type { get { return type; } set { SetProperty(ref type, value); } }

        [Synchronize, NotifyPropertyChanged]
        public DateTime LastContact { get { return lastContact; } set { SetProperty(ref lastContact, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Notes { get { return notes; } set { SetProperty(ref notes, value); } }

        public bool ContactRequired { get; set; }

        /// <summary>
        /// How far the contact is through its interval: above 1 it is overdue.
        /// </summary>
        public double ContactRating { get; private set; }

        /// <summary>
        /// Takes the overdue ratio of the contact group (days since the last contact divided by the
        /// days allowed between contacts) as the rating.
        /// </summary>
        public void UpdateContactRating(double overdueRatio)
        {
            ContactRating = overdueRatio;
        }

        /// <summary>
        /// Fills what this contact lacks from the other one: empty fields, e-mail addresses and
        /// tags.
        /// </summary>
        public void SaveMerge(IContact from)
        {
            Firstname = string.IsNullOrEmpty(Firstname) ? from.Firstname : Firstname;
            Lastname = string.IsNullOrEmpty(Lastname) ? from.Lastname : Lastname;
            Company = string.IsNullOrEmpty(Company) ? from.Company : Company;
            PrivatePhone = string.IsNullOrEmpty(PrivatePhone) ? from.PrivatePhone : PrivatePhone;
            PrivateFax = string.IsNullOrEmpty(PrivateFax) ? from.PrivateFax : PrivateFax;
            BusinessPhone = string.IsNullOrEmpty(BusinessPhone) ? from.BusinessPhone : BusinessPhone;
            BusinessFax = string.IsNullOrEmpty(BusinessFax) ? from.BusinessFax : BusinessFax;
            MobilePhone = string.IsNullOrEmpty(MobilePhone) ? from.MobilePhone : MobilePhone;
            Notes = string.IsNullOrEmpty(Notes) ? from.Notes : Notes;
            EMails.MergeTo(from.EMails);
            Tags.MergeTo(from.Tags);
        }

        [XmlIgnore]
        public override Guid Guid
        {
            get { return Id ?? Guid.Empty; }
        }

        public override IItemBase Clone()
        {
            User result = new User { IsChangeEventsEnabled = false };
            result.CopyPropertiesFrom(this);
            result.IsChangeEventsEnabled = true;
            return result;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            User user = (User)itemBase;
            Id = user.Id;
            Firstname = user.Firstname;
            Lastname = user.Lastname;
            Company = user.Company;
            PrivatePhone = user.PrivatePhone;
            PrivateFax = user.PrivateFax;
            BusinessPhone = user.BusinessPhone;
            BusinessFax = user.BusinessFax;
            MobilePhone = user.MobilePhone;
            ImageRaw = user.ImageRaw;
            ContactGroup = user.ContactGroup;
            Priority = user.Priority;
            Type = user.Type;
            LastContact = user.LastContact;
            Notes = user.Notes;
            ContactRequired = user.ContactRequired;
            EMails.Clear();
            Extension.AddRange(EMails, user.EMails);
            Tags.Clear();
            Tags.AddRange(user.Tags);
            SynchronizerIDs.CopyFrom(user.SynchronizerIDs);
        }

        public override string ToString()
        {
            return Fullname;
        }
    }
}
