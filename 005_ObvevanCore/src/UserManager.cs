/*
 * Keeps the contacts (users) and contact groups that live in the core's shared item list, and
 * tells subscribers when users and groups are added, changed or deleted. Public methods add and
 * remove items through Core.Items. The overridden ItemAdded, ItemChanged and ItemDeleted hooks
 * give new items ids, relink freshly loaded group and tag references to shared instances, and
 * forward events unless a sync is active. BeforeSync and AfterSync both rerun the contact-rating
 * calculation over every group.
 */
namespace Obvevan.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Obvevan.Addins.Sdk;
    using Obvevan.Core.Handlers;
    using Obvevan.Core.Poco;

    public class UserManager : ManagerBase
    {
        /// <summary>
        /// Backing delegate for UserAdded. It is read directly by ItemAdded, and null means no
        /// subscribers.
        /// </summary>
        private UserEventHandler _userAdded;

        public UserManager(ManagerCore core)
            : base(core)
        {

        }

        public event UserEventHandler UserAdded
        {
            // Lock-free subscribe. The loop snapshots the current delegate and builds the combined
            // one. CompareExchange stores it only if the field still holds the snapshot, otherwise
            // it retries, so concurrent subscribers cannot overwrite each other's handlers.
            add
            {
                UserEventHandler handler;
                UserEventHandler newHandler;
                do
                {
                    handler = this._userAdded;
                    newHandler = (UserEventHandler)Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(ref this._userAdded, newHandler, handler) != handler);
            }

            // Same compare-and-swap retry as add, using Delegate.Remove. Removing the last handler
            // leaves the field null.
            remove
            {
                UserEventHandler handler;
                UserEventHandler newHandler;
                do
                {
                    handler = this._userAdded;
                    newHandler = (UserEventHandler)Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(ref this._userAdded, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Backing delegate for UserContactGroupAdded, raised from ItemAdded.
        /// </summary>
        private UserContactGroupEventHandler _userContactGroupAdded;

        public event UserContactGroupEventHandler UserContactGroupAdded
        {
            add
            {
                UserContactGroupEventHandler handler;
                UserContactGroupEventHandler newHandler;
                do
                {
                    handler = this._userContactGroupAdded;
                    newHandler = (UserContactGroupEventHandler)Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(ref this._userContactGroupAdded, newHandler, handler) != handler);
            }

            remove
            {
                UserContactGroupEventHandler handler;
                UserContactGroupEventHandler newHandler;
                do
                {
                    handler = this._userContactGroupAdded;
                    newHandler = (UserContactGroupEventHandler)Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(ref this._userContactGroupAdded, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Backing delegate for UserChanged. It receives the changed user and the field name passed
        /// to ItemChanged.
        /// </summary>
        private ItemBaseChangeEventHandler<IContact> _userChanged;

        public event ItemBaseChangeEventHandler<IContact> UserChanged
        {
            add
            {
                ItemBaseChangeEventHandler<IContact> handler;
                ItemBaseChangeEventHandler<IContact> newHandler;
                do
                {
                    handler = this._userChanged;
                    newHandler = (ItemBaseChangeEventHandler<IContact>)Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(ref this._userChanged, newHandler, handler) != handler);
            }

            remove
            {
                ItemBaseChangeEventHandler<IContact> handler;
                ItemBaseChangeEventHandler<IContact> newHandler;
                do
                {
                    handler = this._userChanged;
                    newHandler = (ItemBaseChangeEventHandler<IContact>)Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(ref this._userChanged, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Backing delegate for UserDeleted, raised from ItemDeleted.
        /// </summary>
        private UserEventHandler _userDeleted;

        public event UserEventHandler UserDeleted
        {
            add
            {
                UserEventHandler handler;
                UserEventHandler newHandler;
                do
                {
                    handler = this._userDeleted;
                    newHandler = (UserEventHandler)Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(ref this._userDeleted, newHandler, handler) != handler);
            }

            remove
            {
                UserEventHandler handler;
                UserEventHandler newHandler;
                do
                {
                    handler = this._userDeleted;
                    newHandler = (UserEventHandler)Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(ref this._userDeleted, newHandler, handler) != handler);
            }
        }
        
        public IEnumerable<IContact> GetUsers()
        {
            // Deferred LINQ query, so it reflects Core.Items at the moment it is enumerated, not
            // when it is called.
            return this.Core.Items.Where(o => o is IContact).Select(o => (IContact)o);
        }
                
        /// <summary>
        /// The new User's Id is not set here. ItemAdded assigns a fresh Guid to any User whose Id
        /// is null or Guid.Empty.
        /// </summary>
        public IContact AddUser(string firstname, string lastname)
        {
            var user = new User()   
            {   Firstname = firstname,
                Lastname = lastname
            };

            return this.AddUser(user);

        }

        /// <summary>
        /// The cast throws InvalidCastException if the contact is not an ItemBase.
        /// </summary>
        private IContact AddUser(IContact o)
        {
            this.Core.Items.Add((ItemBase)o);

            return o;
        }

        public void RemoveUser(IContact user)
        {
            // The same cast applies here. The bool returned by Remove is not used, so removing a
            // user that is not in the list does nothing visible.
            this.Core.Items.Remove((ItemBase)user);
        }

        public IEnumerable<IContactGroup> GetUserContactGroups()
        {
            return this.Core.Items.Where(o => o is IContactGroup).Select(o => (IContactGroup)o);
        }

        /// <summary>
        /// Runs the base handling first, then treats User and UserContactGroup items separately. An
        /// item that is neither only gets the base handling.
        /// </summary>
        protected internal override void ItemAdded(IItemBase item)
        {
            base.ItemAdded(item);

            User user = item as User;
            if (user != null)
            {
                // A null Id and Guid.Empty are both treated as missing.
                if (!user.Id.HasValue || user.Id == Guid.Empty)
                {
                    user.Id = Guid.NewGuid();
                }

                // A group reference that is not a valid entry is replaced by the first loaded
                // group that SameId matches. If no group matches, the placeholder stays on the
                // user.
                if (user.ContactGroup != null && !user.ContactGroup.ValidEntry) // uninitialized (just loaded)
                {
                    foreach (IContactGroup ucg in this.GetUserContactGroups())
                    {
                        if (user.ContactGroup.SameId(ucg))
                        {
                            user.ContactGroup = ucg;
                            break;
                        }
                    }
                }
                
                // An index loop is used rather than foreach because elements are assigned back
                // into user.Tags.
                for (int i = 0; i < user.Tags.Count; i++)
                {
                    ITag t = user.Tags[i];
                    // Tags that are not valid entries yet (just loaded) are replaced with the shared
                    // instance from the core, looked up by title, so users share one tag object per
                    // title.
                    if (!t.ValidEntry)
                    {
                        user.Tags[i] = this.Core.GetTag(t.Title);
                    }
                }

                // Subscribers are notified only outside a sync. Users added while
                // Core.IsSyncActive is true raise no UserAdded.
                if (this._userAdded != null)
                {
                    if (!this.Core.IsSyncActive)
                    {
                        this._userAdded(user);
                    }
                }
            }

            UserContactGroup contactGroup = item as UserContactGroup;
            if (contactGroup != null)
            {
                // Unlike User.Id, this Id is compared only against Guid.Empty.
                if (contactGroup.Id == Guid.Empty)
                {
                    contactGroup.Id = Guid.NewGuid();
                }

                // The same rule applies: no UserContactGroupAdded while a sync is active.
                if (this._userContactGroupAdded != null)
                {
                    if (!this.Core.IsSyncActive)
                    {
                        this._userContactGroupAdded(contactGroup);
                    }
                }
            }
        }
        
        /// <summary>
        /// Only User items are forwarded, together with the changed field name. It is skipped
        /// during sync or when nobody subscribed.
        /// </summary>
        protected internal override void ItemChanged(IItemBase item, string fieldname)
        {
            base.ItemChanged(item, fieldname);

            if (this._userChanged != null)
            {
                User user = item as User;
                if (user != null)
                {
                    if (!this.Core.IsSyncActive)
                    {
                        this._userChanged(user, fieldname);
                    }
                }
            }
        }

        /// <summary>
        /// Raises UserDeleted for users outside a sync. It also detaches a deleted Tag from every
        /// contact.
        /// </summary>
        protected internal override void ItemDeleted(IItemBase item)
        {
            base.ItemDeleted(item);
            
            if (this._userDeleted != null)
            {
                User user = item as User;
                if (user != null)
                {
                    if (!this.Core.IsSyncActive)
                    {
                        this._userDeleted(user);
                    }
                }
            }

            Tag tagItem = item as Tag;
            if (tagItem != null)
            {
                // remove tag from users
                foreach (IContact u in this.GetUsers())
                {
                    // Removes the deleted tag object from each contact's tag list.
                    u.Tags.Remove(tagItem);
                }
            }
        }

        /// <summary>
        /// The created group is added to Core.Items but not returned to the caller.
        /// </summary>
        public void AddUserContactGroup(string title, double daysPerContact)
        {
            UserContactGroup instance = new UserContactGroup()
            {
                Title = title,
                DaysPerContact = daysPerContact
            };

            this.Core.Items.Add(instance);
        }

        protected internal override void BeforeSync()
        {
            base.BeforeSync();
            // Ratings are recalculated before the sync's base handling runs.
            HandleGroupContactRatingRoutine();
        }

        protected internal override void AfterSync()
        {
            base.AfterSync();
            // They are recalculated again after it, so values reflect any items the sync changed.
            HandleGroupContactRatingRoutine();
        }

        /// <summary>
        /// For each group, the period length is computed once from all items. Each user the group
        /// selects then gets its rating refreshed.
        /// </summary>
        private void HandleGroupContactRatingRoutine()
        {
            // handle group contact rating recalculation
            IEnumerable<IContactGroup> groups = this.GetUserContactGroups();

            IList<IItemBase> items = this.Core.Items;

            // The cast to UserContactGroup in the loop variable throws if any IContactGroup in
            // the items is of another type.
            foreach (UserContactGroup ug in groups)
            {
                double periodLength = ug.CalculatePeriodLength(items);
                // As with the groups, the loop-variable cast throws if SelectUsers yields
                // something that is not a User.
                foreach (User u in ug.SelectUsers(items))
                {
                    // Groups with DaysPerContact at or below zero skip rating updates and clear
                    // ContactRequired for their users.
                    if (ug.DaysPerContact > 0.0)
                    {
                        u.UpdateContactRating(ug.ComputeOverdueRatio(u, periodLength));
                        
                        // A rating of 1.2 sets ContactRequired to true. A rating of 0.8 leaves the
                        // flag as it was, because this branch never sets it to false.
                        if (u.ContactRating > 1.0)
                            u.ContactRequired = true;
                    }
                    else
                    {
                        u.ContactRequired = false;
                    }
                }
            }
        }
    }
}
