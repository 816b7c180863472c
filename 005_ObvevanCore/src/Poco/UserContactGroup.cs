/*
 * Models a contact group with a key Id, a Title and a DaysPerContact value, and derives contact
 * schedules for the User items assigned to it. SelectUsers picks the members out of a supplied
 * item sequence. Each member's priority becomes a contact count of one plus its integer value, and
 * both the overdue ratio and the period length are built on that count.
 */
using System;
using System.Linq;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Poco
{
    
    [Serializable]
    public class UserContactGroup : ItemBase, IContactGroup
    {
        Guid id;
        [Synchronize(SynchronizeAttributeType.Key)]
        public Guid Id
        {
            get { return this.id; }
            set { SetProperty(ref this.id, value); }
        }

        private string _title;
        [Synchronize(SynchronizeAttributeType.Synchronize)]
        public string Title
        {
            get { return this._title; }
            set
            {
                SetProperty(ref this._title, value);
            }
        }

        private double daysPerContact;
        [Synchronize(SynchronizeAttributeType.Synchronize)]
        public double DaysPerContact
        {
            get { return this.daysPerContact; }
            set { SetProperty(ref this.daysPerContact, value); }
        }
      
        public override Guid Guid
        {
            get { return this.Id; }
        }

        public override string ToString()
        {
            return this.Title;
        }

        /// <summary>
        /// Change events stay off while the copy is filled in, so setting Id and the copied fields
        /// on the new object raises none. CopyPropertiesFrom leaves Id alone, which is why Id is
        /// set here.
        /// </summary>
        public override IItemBase Clone()
        {
            UserContactGroup group = new UserContactGroup { IsChangeEventsEnabled = false };

            group.Id = this.Id;
            group.CopyPropertiesFrom(this);

            group.IsChangeEventsEnabled = true;
            return group;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            // The cast throws InvalidCastException when a different ItemBase subtype is passed.
            UserContactGroup group = (UserContactGroup)itemBase;

            this.Title = group.Title;
            this.DaysPerContact = group.DaysPerContact;
            this.SynchronizerIDs.CopyFrom(group.SynchronizerIDs);
        }

        internal double ComputeOverdueRatio(User user, double daysPerContact)
        {
            var totalDaysFromLastContactToNow = (DateTime.Today - user.LastContact).TotalDays;
            // Example: daysPerContact 30 and a priority whose integer value is 2 give 30 / 3 = 10
            // days between contacts. If the last contact was 25 days ago, the ratio is 2.5.
            var daysBetweenContacts = daysPerContact / GetContactTimesPerPeriod(user.Priority);

            return totalDaysFromLastContactToNow / daysBetweenContacts;
        }

        public double CalculatePeriodLength(System.Collections.Generic.IEnumerable<IItemBase> items)
        {
            var users = this.SelectUsers(items);
            var value = users.Sum(x => GetContactIntervalInDays(x));
            // The sum is truncated to a whole number before it is returned as a double. For
            // example, DaysPerContact 7 with members whose priorities have values 0 and 1 gives 7
            // + 14 = 21.
            return (int) value;
        }


        internal System.Collections.Generic.IEnumerable<User> SelectUsers(System.Collections.Generic.IEnumerable<IItemBase> items)
        {
            return from i in items
                where IsAffected(i)
                select i as User;
        }

        public double GetContactTimesPerPeriod(ActionPriorityType priority)
        {
            double result = 1;
            result = result + (int)priority;
            return result;
        }

        private double GetContactIntervalInDays(User user)
        {
            return GetContactTimesPerPeriod(user.Priority) * DaysPerContact;
        }

        private bool IsAffected(IItemBase obj)
        {
            if (obj is User) return (((User) obj).ContactGroup == this);

            return false;
        }
    }
}
