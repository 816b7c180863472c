/*
 * Wraps a ManagerCore and turns its item callbacks into typed notifications and upkeep for tags,
 * projects, actions, action templates, contacts and contact groups. The constructor registers
 * ItemAdding, ItemAdded, ItemDeleted and ItemChanged with the core and subscribes BeforeSync and
 * AfterSync; the add, change and delete events are raised only from those handlers, and not while
 * Core.IsSyncActive is set. Between BeforeSync and AfterSync, pendingValidationItems is non-null,
 * and ValidateSubEntries only queues items in it. AfterSync then resolves each queued item's
 * references by id against Core.Items. Both sync callbacks run the same housekeeping over
 * scheduled actions, DoToday flags, template-generated actions and contact ratings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;
using Obvevan.Core.Poco;
using Action = Obvevan.Core.Poco.Action;

namespace Obvevan.Core
{
   /// <summary>
   /// Provides high level methods, encapsulates the <see cref="ManagerCore"/> and
   /// provides functions like notifications.
   /// </summary>
   public class TorlaLin
   {
      /// <summary>
      /// The used manager core.
      /// </summary>
      private readonly ManagerCore core;

      /// <summary>
      /// Cached list of items that shall be verified.
      /// </summary>
      private List<IItemBase> pendingValidationItems;

      /// <summary>
      /// Requires a non-null core, which every member reaches through the Core property. The
      /// handlers registered here tell this object about items being added, having been added,
      /// removed and changed, and about a sync starting and ending.
      /// </summary>
      internal TorlaLin(ManagerCore core)
      {
         // A null core is rejected before any handler is registered, so no partly wired instance
         // is left attached to a core.
         if (core == null)
            throw new ArgumentNullException(StringTable.Lookup(-629293733));

         // The field is set before the handlers are registered, so a callback arriving through any
         // of them already finds Core set.
         this.core = core;
         // ItemAdding is wrapped as a predicate. Every path in it returns true after fixing ids
         // and references.
         core.AddItemAddingHandler(new ItemPredicate(ItemAdding));
         core.AddItemAddedHandler(new ItemAction(ItemAdded));
         // Removals go to ItemDeleted. Besides notifying, it detaches the removed item from
         // projects, contacts, actions and templates that still point at it.
         core.AddItemRemovedHandler(new ItemAction(ItemDeleted));
         // Field changes arrive with the field name, which ItemChanged passes unchanged to the
         // typed Changed events.
         core.AddItemBaseChangeHandler(new ItemBaseChangeEventHandler<IItemBase>(ItemChanged));
         // BeforeSync opens the deferred validation list and AfterSync drains it, so AfterSync
         // relies on BeforeSync having run for the same sync.
         core.BeforeSync += new NotifyEventHandler(BeforeSync);
         core.AfterSync += new NotifyEventHandler(AfterSync);
      }

      /// <summary>
      /// Lock-free accessor. The subscriber list is an immutable delegate, so adding builds a new
      /// combined delegate and publishes it with a compare-and-swap on the backing field. If
      /// another thread swapped the field in between, the attempt is retried. Every event below
      /// uses this same pattern. TagAdded is raised from ItemAdded for Tag items added outside
      /// sync.
      /// </summary>
      public event TagEventHandler TagAdded
      {
         add
         {
            TagEventHandler oldHandler;
            // Snapshot of the current list. It is null when nobody is subscribed, and
            // Delegate.Combine treats null as an empty list.
            TagEventHandler currentHandler = tagAdded;
            do
            {
               oldHandler = currentHandler;
               // Combine returns a new delegate and leaves oldHandler untouched, so readers see
               // nothing until the swap below succeeds.
               TagEventHandler newHandler = (TagEventHandler)Delegate.Combine(oldHandler, value);
               // CompareExchange stores newHandler only if the field still equals oldHandler, and
               // returns whatever it found. A different value means a concurrent add or remove got
               // there first, and the loop retries from that newer value.
               currentHandler = System.Threading.Interlocked.CompareExchange(ref tagAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            TagEventHandler oldHandler;
            TagEventHandler currentHandler = tagAdded;
            do
            {
               oldHandler = currentHandler;
               // Delegate.Remove drops the last occurrence of value. If value was never
               // subscribed, it returns oldHandler itself, so the swap writes the same value and
               // the loop ends at once. Removing the only handler yields null.
               TagEventHandler newHandler = (TagEventHandler)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref tagAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      /// <summary>
      /// Backing field of TagAdded. Null means no subscribers, which ItemAdded tests before raising
      /// the event.
      /// </summary>
      private TagEventHandler tagAdded;

      /// <summary>
      /// Raised from ItemChanged with a Tag and the changed field name, only while no sync is
      /// active.
      /// </summary>
      public event ItemBaseChangeEventHandler<ITag> TagChanged
      {
         add
         {
            ItemBaseChangeEventHandler<ITag> oldHandler;
            ItemBaseChangeEventHandler<ITag> currentHandler = tagChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<ITag> newHandler = (ItemBaseChangeEventHandler<ITag>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref tagChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            ItemBaseChangeEventHandler<ITag> oldHandler;
            ItemBaseChangeEventHandler<ITag> currentHandler = tagChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<ITag> newHandler = (ItemBaseChangeEventHandler<ITag>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref tagChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private ItemBaseChangeEventHandler<ITag> tagChanged;

      /// <summary>
      /// Raised from ItemDeleted when a Tag is removed outside sync. The tag is stripped from other
      /// items whether or not this event fires.
      /// </summary>
      public event TagEventHandler TagDeleted
      {
         add
         {
            TagEventHandler oldHandler;
            TagEventHandler currentHandler = tagDeleted;
            do
            {
               oldHandler = currentHandler;
               TagEventHandler newHandler = (TagEventHandler)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref tagDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            TagEventHandler oldHandler;
            TagEventHandler currentHandler = tagDeleted;
            do
            {
               oldHandler = currentHandler;
               TagEventHandler newHandler = (TagEventHandler)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref tagDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private TagEventHandler tagDeleted;

      /// <summary>
      /// Raised from ItemAdded for User items only; other IContact implementations do not raise it.
      /// </summary>
      public event UserEventHandler UserAdded
      {
         add
         {
            UserEventHandler oldHandler;
            UserEventHandler currentHandler = userAdded;
            do
            {
               oldHandler = currentHandler;
               UserEventHandler newHandler = (UserEventHandler)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            UserEventHandler oldHandler;
            UserEventHandler currentHandler = userAdded;
            do
            {
               oldHandler = currentHandler;
               UserEventHandler newHandler = (UserEventHandler)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private UserEventHandler userAdded;

      /// <summary>
      /// Raised from ItemChanged for User items, with the changed field name, outside sync.
      /// </summary>
      public event ItemBaseChangeEventHandler<IContact> UserChanged
      {
         add
         {
            ItemBaseChangeEventHandler<IContact> oldHandler;
            ItemBaseChangeEventHandler<IContact> currentHandler = userChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IContact> newHandler = (ItemBaseChangeEventHandler<IContact>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            ItemBaseChangeEventHandler<IContact> oldHandler;
            ItemBaseChangeEventHandler<IContact> currentHandler = userChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IContact> newHandler = (ItemBaseChangeEventHandler<IContact>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private ItemBaseChangeEventHandler<IContact> userChanged;

      /// <summary>
      /// Raised from ItemDeleted for a removed User while no sync is active.
      /// </summary>
      public event UserEventHandler UserDeleted
      {
         add
         {
            UserEventHandler oldHandler;
            UserEventHandler currentHandler = userDeleted;
            do
            {
               oldHandler = currentHandler;
               UserEventHandler newHandler = (UserEventHandler)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            UserEventHandler oldHandler;
            UserEventHandler currentHandler = userDeleted;
            do
            {
               oldHandler = currentHandler;
               UserEventHandler newHandler = (UserEventHandler)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private UserEventHandler userDeleted;

      /// <summary>
      /// Raised from ItemAdded for UserContactGroup items added outside sync.
      /// </summary>
      public event UserContactGroupEventHandler UserContactGroupAdded
      {
         add
         {
            UserContactGroupEventHandler oldHandler;
            UserContactGroupEventHandler currentHandler = userContactGroupAdded;
            do
            {
               oldHandler = currentHandler;
               UserContactGroupEventHandler newHandler = (UserContactGroupEventHandler)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userContactGroupAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            UserContactGroupEventHandler oldHandler;
            UserContactGroupEventHandler currentHandler = userContactGroupAdded;
            do
            {
               oldHandler = currentHandler;
               UserContactGroupEventHandler newHandler = (UserContactGroupEventHandler)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userContactGroupAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private UserContactGroupEventHandler userContactGroupAdded;

      /// <summary>
      /// Raised from ItemChanged for UserContactGroup items, outside sync.
      /// </summary>
      public event ItemBaseChangeEventHandler<IContactGroup> UserContactGroupChanged
      {
         add
         {
            ItemBaseChangeEventHandler<IContactGroup> oldHandler;
            ItemBaseChangeEventHandler<IContactGroup> currentHandler = userContactGroupChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IContactGroup> newHandler = (ItemBaseChangeEventHandler<IContactGroup>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userContactGroupChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            ItemBaseChangeEventHandler<IContactGroup> oldHandler;
            ItemBaseChangeEventHandler<IContactGroup> currentHandler = userContactGroupChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IContactGroup> newHandler = (ItemBaseChangeEventHandler<IContactGroup>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userContactGroupChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private ItemBaseChangeEventHandler<IContactGroup> userContactGroupChanged;

      /// <summary>
      /// Raised from ItemDeleted for any removed IContactGroup, not only UserContactGroup, while no
      /// sync is active.
      /// </summary>
      public event UserContactGroupEventHandler UserContactGroupDeleted
      {
         add
         {
            UserContactGroupEventHandler oldHandler;
            UserContactGroupEventHandler currentHandler = userContactGroupDeleted;
            do
            {
               oldHandler = currentHandler;
               UserContactGroupEventHandler newHandler = (UserContactGroupEventHandler)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userContactGroupDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            UserContactGroupEventHandler oldHandler;
            UserContactGroupEventHandler currentHandler = userContactGroupDeleted;
            do
            {
               oldHandler = currentHandler;
               UserContactGroupEventHandler newHandler = (UserContactGroupEventHandler)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref userContactGroupDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private UserContactGroupEventHandler userContactGroupDeleted;

      /// <summary>
      /// Raised from ItemAdded for any IAction. This is a wider test than the concrete Action check
      /// used by ActionChanged and ActionDeleted.
      /// </summary>
      public event NotifyEventHandler<IAction> ActionAdded
      {
         add
         {
            NotifyEventHandler<IAction> oldHandler;
            NotifyEventHandler<IAction> currentHandler = actionAdded;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IAction> newHandler = (NotifyEventHandler<IAction>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            NotifyEventHandler<IAction> oldHandler;
            NotifyEventHandler<IAction> currentHandler = actionAdded;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IAction> newHandler = (NotifyEventHandler<IAction>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private NotifyEventHandler<IAction> actionAdded;

      /// <summary>
      /// Raised from ItemChanged for Action items and their changed field, outside sync.
      /// </summary>
      public event ItemBaseChangeEventHandler<IAction> ActionChanged
      {
         add
         {
            ItemBaseChangeEventHandler<IAction> oldHandler;
            ItemBaseChangeEventHandler<IAction> currentHandler = actionChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IAction> newHandler = (ItemBaseChangeEventHandler<IAction>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            ItemBaseChangeEventHandler<IAction> oldHandler;
            ItemBaseChangeEventHandler<IAction> currentHandler = actionChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IAction> newHandler = (ItemBaseChangeEventHandler<IAction>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private ItemBaseChangeEventHandler<IAction> actionChanged;

      /// <summary>
      /// Raised from ItemDeleted when an Action leaves Core.Items, as PruneAction does.
      /// RemoveAction only sets IsDeleted and keeps the action in the collection.
      /// </summary>
      public event NotifyEventHandler<IAction> ActionDeleted
      {
         add
         {
            NotifyEventHandler<IAction> oldHandler;
            NotifyEventHandler<IAction> currentHandler = actionDeleted;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IAction> newHandler = (NotifyEventHandler<IAction>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            NotifyEventHandler<IAction> oldHandler;
            NotifyEventHandler<IAction> currentHandler = actionDeleted;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IAction> newHandler = (NotifyEventHandler<IAction>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private NotifyEventHandler<IAction> actionDeleted;

      /// <summary>
      /// Raised from ItemAdded for any IActionTemplate added outside sync.
      /// </summary>
      public event NotifyEventHandler<IActionTemplate> ActionTemplateAdded
      {
         add
         {
            NotifyEventHandler<IActionTemplate> oldHandler;
            NotifyEventHandler<IActionTemplate> currentHandler = actionTemplateAdded;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IActionTemplate> newHandler = (NotifyEventHandler<IActionTemplate>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionTemplateAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            NotifyEventHandler<IActionTemplate> oldHandler;
            NotifyEventHandler<IActionTemplate> currentHandler = actionTemplateAdded;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IActionTemplate> newHandler = (NotifyEventHandler<IActionTemplate>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionTemplateAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private NotifyEventHandler<IActionTemplate> actionTemplateAdded;

      /// <summary>
      /// Raised from ItemChanged for ActionTemplate items, outside sync.
      /// </summary>
      public event ItemBaseChangeEventHandler<IActionTemplate> ActionTemplateChanged
      {
         add
         {
            ItemBaseChangeEventHandler<IActionTemplate> oldHandler;
            ItemBaseChangeEventHandler<IActionTemplate> currentHandler = actionTemplateChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IActionTemplate> newHandler = (ItemBaseChangeEventHandler<IActionTemplate>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionTemplateChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            ItemBaseChangeEventHandler<IActionTemplate> oldHandler;
            ItemBaseChangeEventHandler<IActionTemplate> currentHandler = actionTemplateChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IActionTemplate> newHandler = (ItemBaseChangeEventHandler<IActionTemplate>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionTemplateChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private ItemBaseChangeEventHandler<IActionTemplate> actionTemplateChanged;

      /// <summary>
      /// Raised from ItemDeleted for a removed ActionTemplate, outside sync.
      /// </summary>
      public event NotifyEventHandler<IActionTemplate> ActionTemplateDeleted
      {
         add
         {
            NotifyEventHandler<IActionTemplate> oldHandler;
            NotifyEventHandler<IActionTemplate> currentHandler = actionTemplateDeleted;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IActionTemplate> newHandler = (NotifyEventHandler<IActionTemplate>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionTemplateDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            NotifyEventHandler<IActionTemplate> oldHandler;
            NotifyEventHandler<IActionTemplate> currentHandler = actionTemplateDeleted;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IActionTemplate> newHandler = (NotifyEventHandler<IActionTemplate>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref actionTemplateDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private NotifyEventHandler<IActionTemplate> actionTemplateDeleted;

      /// <summary>
      /// Raised from ItemAdded for Project items added outside sync.
      /// </summary>
      public event NotifyEventHandler<IProject> ProjectAdded
      {
         add
         {
            NotifyEventHandler<IProject> oldHandler;
            NotifyEventHandler<IProject> currentHandler = projectAdded;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IProject> newHandler = (NotifyEventHandler<IProject>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref projectAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            NotifyEventHandler<IProject> oldHandler;
            NotifyEventHandler<IProject> currentHandler = projectAdded;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IProject> newHandler = (NotifyEventHandler<IProject>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref projectAdded, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private NotifyEventHandler<IProject> projectAdded;

      /// <summary>
      /// Raised from ItemChanged for Project items, outside sync.
      /// </summary>
      public event ItemBaseChangeEventHandler<IProject> ProjectChanged
      {
         add
         {
            ItemBaseChangeEventHandler<IProject> oldHandler;
            ItemBaseChangeEventHandler<IProject> currentHandler = projectChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IProject> newHandler = (ItemBaseChangeEventHandler<IProject>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref projectChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            ItemBaseChangeEventHandler<IProject> oldHandler;
            ItemBaseChangeEventHandler<IProject> currentHandler = projectChanged;
            do
            {
               oldHandler = currentHandler;
               ItemBaseChangeEventHandler<IProject> newHandler = (ItemBaseChangeEventHandler<IProject>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref projectChanged, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private ItemBaseChangeEventHandler<IProject> projectChanged;

      /// <summary>
      /// Raised from ItemDeleted for any removed IProject while no sync is active. Clearing the
      /// Parent of child projects happens whether or not this fires.
      /// </summary>
      public event NotifyEventHandler<IProject> ProjectDeleted
      {
         add
         {
            NotifyEventHandler<IProject> oldHandler;
            NotifyEventHandler<IProject> currentHandler = projectDeleted;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IProject> newHandler = (NotifyEventHandler<IProject>)Delegate.Combine(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref projectDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
         remove
         {
            NotifyEventHandler<IProject> oldHandler;
            NotifyEventHandler<IProject> currentHandler = projectDeleted;
            do
            {
               oldHandler = currentHandler;
               NotifyEventHandler<IProject> newHandler = (NotifyEventHandler<IProject>)Delegate.Remove(oldHandler, value);
               currentHandler = System.Threading.Interlocked.CompareExchange(ref projectDeleted, newHandler, oldHandler);
            } while (currentHandler != oldHandler);
         }
      }

      private NotifyEventHandler<IProject> projectDeleted;

      /// <summary>
      /// Each block handles one concrete class. It raises its event only if someone subscribed, the
      /// item is that class and no sync is active. Changes applied by a sync therefore reach no
      /// subscriber, and fieldname is passed through as given.
      /// </summary>
      protected internal virtual void ItemChanged(IItemBase item, string fieldname)
      {
         //Tags changed?
         if (tagChanged != null)
         {
            // The test is on the concrete Tag class, so another ITag implementation passes through
            // without a TagChanged event.
            Tag tag = item as Tag;
            if (tag != null && !Core.IsSyncActive)
            {
               tagChanged(tag, fieldname);
            }
         }

         //Actions changed?
         if (actionChanged != null)
         {
            Action action = item as Action;
            if (action != null && !Core.IsSyncActive)
            {
               actionChanged(action, fieldname);
            }
         }

         //Action templates changed?
         if (actionTemplateChanged != null)
         {
            ActionTemplate actionTemplate = item as ActionTemplate;
            if (actionTemplate != null && !Core.IsSyncActive)
            {
               actionTemplateChanged(actionTemplate, fieldname);
            }
         }

         //Projects changed?
         if (projectChanged != null)
         {
            Project project = item as Project;
            if (project != null && !Core.IsSyncActive)
            {
               projectChanged(project, fieldname);
            }
         }

         //Contacts changed?
         if (userChanged != null)
         {
            User user = item as User;
            if (user != null && !Core.IsSyncActive)
            {
               userChanged(user, fieldname);
            }
         }

         //User Contact Group changed?
         if (userContactGroupChanged != null)
         {
            UserContactGroup userContactGroup = item as UserContactGroup;
            if (userContactGroup != null && !Core.IsSyncActive)
            {
               userContactGroupChanged(userContactGroup, fieldname);
            }
         }
      }

      /// <summary>
      /// Returns the core given to the constructor. All handlers and helpers reach Items and the
      /// sync state through it.
      /// </summary>
      public ManagerCore Core { get { return core; } }

      /// <summary>
      /// Raises the typed Deleted events, then repairs references to the removed item. The sync
      /// test sits inside each notification condition rather than at the top, so a removal during
      /// sync still gets its repairs.
      /// </summary>
      protected internal virtual void ItemDeleted(IItemBase item)
      {
         //Tags deleted?
         if (tagDeleted != null)
         {
            Tag tag = item as Tag;
            if (tag != null && !Core.IsSyncActive)
            {
               tagDeleted(tag);
            }
         }

         //Action deleted?
         if (actionDeleted != null)
         {
            Action action = item as Action;
            if (action != null && !Core.IsSyncActive)
            {
               actionDeleted(action);
            }
         }

         //Action template deleted?
         if (actionTemplateDeleted != null)
         {
            ActionTemplate actionTemplate = item as ActionTemplate;
            if (actionTemplate != null && !Core.IsSyncActive)
            {
               actionTemplateDeleted(actionTemplate);
            }
         }

         //Project deleted?
         if (item is IProject)
         {
            // The project is matched by interface here, so any IProject triggers both the event
            // test and the Parent cleanup.
            IProject project = item as IProject;
            if (projectDeleted != null && !Core.IsSyncActive)
            {
               projectDeleted(project);
            }

            //Remove project from all projects parents
            if (project != null)
            {
               // Child projects are orphaned rather than deleted, so their Parent does not point
               // at a removed project. This runs whether or not anyone subscribes.
               foreach (IProject p in GetProjects())
               {
                  // Only direct children are touched. Grandchildren keep their Parent, which is a
                  // child project that still exists.
                  if (p.Parent == project)
                     p.Parent = null;
               }
            }
         }

         //User deleted?
         if (userDeleted != null)
         {
            User user = item as User;
            if (user != null && !Core.IsSyncActive)
            {
               userDeleted(user);
            }
         }

         //User contact group deleted?
         if (item is IContactGroup)
         {
            IContactGroup contactGroup = item as IContactGroup;
            if (userContactGroupDeleted != null && !Core.IsSyncActive)
            {
               userContactGroupDeleted(contactGroup);
            }

            if (contactGroup != null)
            {
               // Contacts in the deleted group are left with no group. This runs regardless of
               // sync and of subscribers.
               foreach (IContact u in GetUsers())
               {
                  if (u.ContactGroup == contactGroup)
                     u.ContactGroup = null;
               }
            }
         }

         // Tag removal is not guarded by sync state or by subscribers. A deleted tag is always
         // stripped from every action, project, contact and template.
         Tag tagItem = item as Tag;
         // The four loops run over live queries of Core.Items. Each Remove changes another item's
         // Tags list, not Core.Items itself, so the enumeration is not disturbed.
         if (tagItem != null)
         {
            //remove tag from any action?
            foreach (IAction action in GetActions())
            {
               action.Tags.Remove(tagItem);
            }
            //remove tag from any project?
            foreach (IProject project in GetProjects())
            {
               project.Tags.Remove(tagItem);
            }
            //remove tag from any user?
            foreach (IContact user in GetUsers())
            {
               user.Tags.Remove(tagItem);
            }
            //remove tag from any template?
            foreach (ActionTemplate template in GetActionTemplates())
            {
               // Only concrete ActionTemplate items are visited, matching what GetActionTemplates
               // yields.
               template.Tags.Remove(tagItem);
            }
         }
      }

      /// <summary>
      /// The early return means nothing added by a sync is announced. Subscribers hear only about
      /// additions made outside sync.
      /// </summary>
      protected internal virtual void ItemAdded(IItemBase item)
      {
         if (Core.IsSyncActive)
            return;

         //Tags added?
         if (tagAdded != null)
         {
            Tag tag = item as Tag;
            if (tag != null)
            {
               tagAdded(tag);
            }
         }

         //Action added?
         if (actionAdded != null)
         {
            // Actions and templates are matched by interface, while tags, projects, users and
            // groups are matched by concrete class. So the items that raise an Added event are not
            // exactly those that raise Changed.
            IAction action = item as IAction;
            if (action != null)
            {
               actionAdded(action);
            }
         }

         //Project added?
         if (projectAdded != null)
         {
            Project project = item as Project;
            if (project != null)
            {
               projectAdded(project);
            }
         }

         //Action template added?
         if (actionTemplateAdded != null)
         {
            IActionTemplate actionTemplate = item as IActionTemplate;
            if (actionTemplate != null)
            {
               actionTemplateAdded(actionTemplate);
            }
         }

         //User added?
         User user = item as User;
         if (user != null && userAdded != null)
         {
            userAdded(user);
         }

         //User contact group added?
         UserContactGroup contactGroup = item as UserContactGroup;
         if (contactGroup != null && userContactGroupAdded != null)
         {
            userContactGroupAdded(contactGroup);
         }
      }

      /// <summary>
      /// Gets called when the sync manager starts to sync. It is called after the
      /// xml files were sucessfully got decoded and the data was deserialized.
      /// Waiting states of actions are calculated here etc.
      /// </summary>
      protected internal virtual void BeforeSync()
      {
         // A fresh, non-null list switches ValidateSubEntries into queueing mode until AfterSync
         // takes it away. Any list not drained by an earlier AfterSync is dropped here.
         pendingValidationItems = new List<IItemBase>();

         //Calculate the action state of waiting and scheduled actions.
         CleanUpWaitingActions();

         //Check for daily actions.
         CleanUpDoTodayActions();

         //Recalculate all action templates
         RecalculateTemplates();

         //Recaulate contact ratings
         RecalculateContactRatings();
      }

      /// <summary>
      /// Resolves the references of every item queued during the sync. It then reruns the same
      /// housekeeping as BeforeSync, so actions, templates and contacts that arrived through the
      /// sync are processed too.
      /// </summary>
      protected internal virtual void AfterSync()
      {
         // The list is detached before the loop. If the field were still set, ValidateSubEntries
         // would just append the item again and return. Nothing would be resolved, and the list
         // being iterated would change under the foreach.
         List<IItemBase> pendingItems = pendingValidationItems;
         pendingValidationItems = null;
         // pendingItems is null if BeforeSync did not run first, so the two callbacks must come in
         // pairs.
         foreach (IItemBase pendingItem in pendingItems)
         {
            ValidateSubEntries(pendingItem);
         }

         //Calculate the action state of waiting and scheduled actions.
         CleanUpWaitingActions();

         //Check for daily actions.
         CleanUpDoTodayActions();

         //Recalculate all action templates
         RecalculateTemplates();

         //Recaulate contact ratings
         RecalculateContactRatings();
      }

      /// <summary>
      /// Gets all tags.
      /// </summary>
      public IEnumerable<ITag> GetTags()
      {
         // Tag listing and creation stay in the core; this class only forwards the calls.
         return Core.GetTags();
      }

      /// <summary>
      /// Adds a tag.
      /// </summary>
      /// <param name="title">The title.</param>
      /// <param name="parentTags">The parent tags.</param>
      /// <param name="color">The color.</param>
      public void AddTag(string title, IList<ITag> parentTags, RgbColor color)
      {
         Core.AddTag(title, parentTags, color);
      }

      internal void WriteLog(LogMessageType type, string message)
      {
         // Pass-through to the core's log, so other code here can log without holding the core.
         Core.Log(type, message);
      }

      /// <summary>
      /// Queues the item and returns true only while a sync is open: after BeforeSync and before
      /// AfterSync detaches the list. There is no duplicate check, so an item queued twice is
      /// processed twice.
      /// </summary>
      protected internal bool AddToValidateSubEntriesList(IItemBase item)
      {
         if (pendingValidationItems != null)
         {
            pendingValidationItems.Add(item);
            return true;
         }
         return false;
      }

      /// <summary>
      /// Gets all projects.
      /// </summary>
      public IEnumerable<IProject> GetProjects()
      {
         // Deferred query. Each enumeration filters the current Core.Items and sorts by Title with
         // the default string comparer. OrderBy buffers all matches before yielding the first one.
         return
            Core.Items.Where(o => o is IProject).OrderBy(o => ((IProject) o).Title)
                          .Select(o => (IProject) o);
      }

      /// <summary>
      /// Gets all actions.
      /// </summary>
      public IEnumerable<IAction> GetActions()
      {
         // Deferred like GetProjects but unsorted. Actions come in Core.Items order, and
         // soft-deleted actions are included because IsDeleted is not filtered.
         return Core.Items.Where(o => o is IAction).Select(o => (IAction) o);
      }

      /// <summary>
      /// Gets all action templates.
      /// </summary>
      private IEnumerable<ActionTemplate> GetActionTemplates()
      {
         // Typed to the concrete class, since its callers use ActionTemplate members such as
         // CreateActions and Tags.
         return Core.Items.Where(o => o is ActionTemplate).Select(o => (ActionTemplate) o);
      }

      /// <summary>
      /// Gets filtered actions.
      /// </summary>
      /// <param name="filter">The filter.</param>
      /// <param name="filterText">The filter text.</param>
      /// <param name="sorter">The sorter.</param>
      public IEnumerable<IItemBase> GetFilteredItems(Func<IItemBase, string, bool> filter, string filterText, IViewSorter sorter)
      {
         // filter is called once per item, with the same filterText, as the result is enumerated.
         // Nothing runs until the caller or the sorter iterates. A null sorter leaves items in
         // Core.Items order.
         IEnumerable<IItemBase> itemList = Core.Items.Where(i => filter(i, filterText));
         return sorter != null ? sorter.Sort(itemList) : itemList;
      }

      /// <summary>
      /// Adds the project.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="tagList">The tag list. Can be null.</param>
      /// <param name="color">The color.</param>
      /// <param name="parent">The parent project. Can be null.</param>
      public IProject AddProject(string name, IEnumerable<ITag> tagList, RgbColor color, IProject parent)
      {
         // The id is assigned here, and ItemAdding only generates one when the id is Guid.Empty,
         // so this value is kept. A null parent gives a top-level project.
         Project project = new Project { Id = Guid.NewGuid(), Title = name, Color = color, Parent = parent };
         if (tagList != null)
         {
            foreach (var tag in tagList)
            {
               project.Tags.Add(tag);
            }
         }
         return AddProjectItem(project);
      }

      internal IProject AddProjectItem(IProject project)
      {
         // Shared by AddProject and internal callers that already built the project. Fixing ids
         // and references for new items lives in ItemAdding and ItemAdded, not here.
         Core.Items.Add(project);
         return project;
      }

      /// <summary>
      /// Adds the action.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="tagList">The tag list.</param>
      /// <param name="references">The references.</param>
      public IAction AddAction(string name, string description, IEnumerable<ITag> tagList, IEnumerable<IReference> references, ViewFilter filter)
      {
         // Builds a detached Action and hands it to AddActionItem. CreatedOn comes from
         // DateTime.Today, so it carries the date with a midnight time.
         Action action = new Action();
         // Change events stay off while the fields are filled. ItemAdding switches
         // IsChangeEventsEnabled back on for every Action it sees.
         action.IsChangeEventsEnabled = false;
         action.Id = Guid.NewGuid();
         action.Title = name;
         action.CreatedOn = DateTime.Today;
         action.Notes = description;
         if (tagList != null)
         {
            foreach (var tag in tagList)
            {
               action.Tags.Add(tag);
            }
         }
         if (references != null)
         {
            foreach (var reference in references)
            {
               action.References.Add(reference);
            }
         }
         if (filter != null)
         {
            // Assign gets the finished action before it is added, so whatever the filter sets on
            // it is already present when the add handlers see it.
            filter.Assign(action);
         }

         return AddActionItem(action);
      }

      /// <summary>
      /// Same as the five-argument overload, with no view filter.
      /// </summary>
      public IAction AddAction(string name, string description, IEnumerable<ITag> tagList, IEnumerable<IReference> references)
      {
         return AddAction(name, description, tagList, references, null);
      }

      /// <summary>
      /// Creates and adds a template in one step. No id is set here; ItemAdding gives the template
      /// a new Guid if its id is still empty.
      /// </summary>
      public IActionTemplate AddActionTemplate(string title, string notes, IEnumerable<ITag> tags, int createPeriodsInAdvance, DateTime? endDate, int period, IProject project, int periodCreationPoint, TemplatePeriodCreationType periodCreationType, TemplatePeriodType periodType, DateTime startDate, TemplateType templateType, bool createAsDoAsap)
      {
         ActionTemplate actionTemplate = new ActionTemplate();
         actionTemplate.Tags.AddRange(tags);
         actionTemplate.CreatePeriodsInAdvance = createPeriodsInAdvance;
         actionTemplate.EndDate = endDate;
         // HasEndDate mirrors endDate. Passing null gives HasEndDate false and EndDate null; any
         // date gives true.
         actionTemplate.HasEndDate = endDate != null;
         actionTemplate.Period = period;
         actionTemplate.Project = project;
         actionTemplate.TemplateType = templateType;
         actionTemplate.PeriodCreationPoint = periodCreationPoint;
         actionTemplate.PeriodCreationType = periodCreationType;
         actionTemplate.PeriodType = periodType;
         actionTemplate.StartDate = startDate;
         actionTemplate.Title = title;
         actionTemplate.Notes = notes;
         actionTemplate.CreateAsDoAsap = createAsDoAsap;
         Core.Items.Add(actionTemplate);
         return actionTemplate;
      }

      /// <summary>
      /// Adds an already built Action unchanged and returns the same instance. AddAction and
      /// DuplicateAction both end here.
      /// </summary>
      internal Action AddActionItem(Action action)
      {
         Core.Items.Add(action);
         return action;
      }

      /// <summary>
      /// Used by DuplicateActionTemplate. Like AddActionItem, it adds the instance as is and
      /// returns it.
      /// </summary>
      internal ActionTemplate AddActionTemplateItem(ActionTemplate action)
      {
         Core.Items.Add(action);
         return action;
      }

      /// <summary>
      /// Removes the tag.
      /// </summary>
      /// <param name="tag">The tag.</param>
      public void RemoveTag(ITag tag)
      {
         // Removes the tag from Core.Items. Stripping it from the Tags lists of other items
         // happens in ItemDeleted, the handler registered for removals.
         Core.Items.Remove(tag);
      }

      /// <summary>
      /// Removes the action.
      /// </summary>
      /// <param name="action">The action.</param>
      public void RemoveAction(IAction action)
      {
         // A soft delete: the action stays in Core.Items with IsDeleted set, and the cleanup
         // passes skip it. PruneAction is the variant that removes it.
         action.IsDeleted = true;
      }

      public void RemoveActionTemplate(IActionTemplate template)
      {
         Core.Items.Remove(template);
      }

      /// <summary>
      /// Prunes an action. Does remove the action and all assigned reference data.
      /// </summary>
      /// <param name="action">The action.</param>
      public void PruneAction(IAction action)
      {
         // The action is removed first. Its References list is still read from the same object
         // afterwards, and each reference's stored data is dropped through the core.
         Core.Items.Remove(action);
         //Remove all reference data
         foreach (IReference reference in action.References)
         {
            Core.RemoveReferenceData(reference);
         }
      }

      /// <summary>
      /// Removes the project.
      /// </summary>
      /// <param name="project">The project.</param>
      public void RemoveProject(IProject project)
      {
         // After removal, every action whose Project is this instance is detached, deleted ones
         // included, since GetActions does not filter them. Child projects are detached separately
         // in ItemDeleted.
         Core.Items.Remove(project);

         //Remove project from actions which has that project
         foreach (IAction action in GetActions())
         {
            if (action.Project == project)
               action.Project = null;
         }
      }

      /// <summary>
      /// Gets called when an item is about to be added to the <see cref="ManagerCore.Items"/>.
      /// </summary>
      /// <param name="item">The item.</param>
      protected internal virtual bool ItemAdding(IItemBase item)
      {
         //Referenced entries which are not valid yet are resolved against the
         //existing items.
         Action action = item as Action;
         // Runs for each item about to enter Core.Items: it makes sure the id is not empty and
         // sends unresolved references to ValidateSubEntries. During a sync that call only queues
         // the item, so the lookup in AfterSync sees every item the sync added.
         if (action != null)
         {
            //Generate a new unique id.
            if (action.Id == null || action.Id == Guid.Empty)
               action.Id = Guid.NewGuid();
            //Enable changes events for this action.
            action.IsChangeEventsEnabled = true;

            // One unresolved reference is enough to send the whole action to ValidateSubEntries,
            // which then rechecks all three references.
            if ((action.WaitingFor != null && !action.WaitingFor.ValidEntry)
                || (action.Project != null && !action.Project.ValidEntry)
                || (action.Template != null && !action.Template.ValidEntry))
            {
               ValidateSubEntries(item);
            }
         }

         //Check whether the project is valid entry.
         Project project = item as Project;
         if (project != null)
         {
            //Generate a new unique id.
            if (project.Id == Guid.Empty)
               project.Id = Guid.NewGuid();

            // A parent whose ValidEntry is false is resolved by id in ValidateSubEntries, or
            // cleared if no item matches.
            if (project.Parent != null && !project.Parent.ValidEntry)
            {
               ValidateSubEntries(item);
            }
         }

         //Check whether the action template is valid entry.
         ActionTemplate actionTemplate = item as ActionTemplate;
         if (actionTemplate != null)
         {
            //Generate a new unique id.
            if (actionTemplate.Id == null || actionTemplate.Id == Guid.Empty)
               actionTemplate.Id = Guid.NewGuid();

            // Same treatment for the template's project: it is matched by id or cleared.
            if (actionTemplate.Project != null && !actionTemplate.Project.ValidEntry)
            {
               ValidateSubEntries(item);
            }
         }

         //Check if the user entry is valid entry.
         User user = item as User;
         if (user != null)
         {
            //Generate a new unique id.
            if (user.Id == null || user.Id == Guid.Empty)
               user.Id = Guid.NewGuid();

            // An unresolved contact group is looked up among the contact groups. If none matches,
            // ValidateSubEntries leaves the reference as it was.
            if (user.ContactGroup != null && !user.ContactGroup.ValidEntry)
            {
               ValidateSubEntries(user);
            }
         }

         UserContactGroup userContactGroup = item as UserContactGroup;
         // Contact groups hold no references to resolve here, so only their id is ensured.
         if (userContactGroup != null)
         {
            //Generate a new unique id.
            if (userContactGroup.Id == Guid.Empty)
               userContactGroup.Id = Guid.NewGuid();
         }

         // Every path returns true, so this predicate never refuses an item.
         return true;
      }

      /// <summary>
      /// Replaces references whose ValidEntry is false with the matching items from Core.Items, or
      /// with null when nothing matches. Inside a sync it only queues the item and returns; the
      /// work happens when AfterSync replays the queue.
      /// </summary>
      protected internal virtual void ValidateSubEntries(IItemBase item)
      {
         if (AddToValidateSubEntriesList(item))
            return;

         Action action = item as Action;
         if (action != null)
         {
            if (action.WaitingFor != null && !action.WaitingFor.ValidEntry)
            {
               bool found = false;
               // WaitingFor is searched across all of Core.Items by SameId, and the first match is
               // cast to User. For example, an action waiting for id X gets the item with id X, or
               // null if no item has X.
               foreach (IItemBase potentialUser in Core.Items)
               {
                  if (action.WaitingFor.SameId(potentialUser))
                  {
                     action.WaitingFor = (User) potentialUser;
                     found = true;
                     break;
                  }
               }
               if (!found)
                  action.WaitingFor = null;
            }

            if (action.Project != null && !action.Project.ValidEntry)
            {
               bool found = false;
               // Projects are searched in title order and the first SameId match wins.
               foreach (IProject potentialProject in GetProjects())
               {
                  if (action.Project.SameId(potentialProject))
                  {
                     action.Project = potentialProject;
                     found = true;
                     break;
                  }
               }

               // An unmatched project is dropped rather than kept unresolved.
               if (!found)
                  action.Project = null;
            }

            if (action.Template != null && !action.Template.ValidEntry)
            {
               bool found = false;
               // Templates are matched among concrete ActionTemplate items in Core.Items order; no
               // match clears the link.
               foreach (ActionTemplate template in GetActionTemplates())
               {
                  if (action.Template.SameId(template))
                  {
                     action.Template = template;
                     found = true;
                     break;
                  }
               }
               if (!found)
                  action.Template = null;
            }
         }

         Project project = item as Project;
         if (project != null && project.Parent != null && !project.Parent.ValidEntry)
         {
            bool found = false;
            // Unlike the action's project lookup, the parent is searched across all of Core.Items
            // in collection order, and the match is cast to Project.
            foreach (IItemBase potentialProject in Core.Items)
            {
               if (project.Parent.SameId(potentialProject))
               {
                  project.Parent = (Project) potentialProject;
                  found = true;
                  break;
               }
            }
            if (!found)
               project.Parent = null;
         }

         ActionTemplate actionTemplate = item as ActionTemplate;
         if (actionTemplate != null && actionTemplate.Project != null && !actionTemplate.Project.ValidEntry)
         {
            bool found = false;
            foreach (IItemBase potentialProject in Core.Items)
            {
               if (actionTemplate.Project.SameId(potentialProject))
               {
                  actionTemplate.Project = (Project) potentialProject;
                  found = true;
                  break;
               }
            }
            if (!found)
               actionTemplate.Project = null;
         }

         User user = item as User;
         if (user != null && user.ContactGroup != null && !user.ContactGroup.ValidEntry)
         {
            // Unlike the other branches, an unmatched contact group is not cleared: if no group
            // has the same id, ContactGroup keeps its unresolved value.
            foreach (IContactGroup contactGroup in GetUserContactGroups())
            {
               if (user.ContactGroup.SameId(contactGroup))
               {
                  user.ContactGroup = contactGroup;
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Resets the state of actions which are scheduled and
      /// are due in the past to waiting.
      /// </summary>
      private void CleanUpWaitingActions()
      {
         //Find all scheduled actions whose scheduled date has been reached.
         foreach (IAction waitingAction in GetActions())
         {
            // Only open, not deleted, Scheduled actions with a ScheduledFor value qualify; all
            // others keep their state.
            if (!waitingAction.Done && !waitingAction.IsDeleted
                && waitingAction.State == ActionStateType.Scheduled &&
                waitingAction.ScheduledFor != null)
            {
               // Only dates are compared. An action scheduled for late today already qualifies at
               // the first pass today, and one scheduled for tomorrow does not.
               if (DateTime.Today >= waitingAction.ScheduledFor.Value.Date)
               {
                  // Once the scheduled date arrives, the action becomes DoAsap. ScheduledFor is
                  // cleared so the transition happens only once.
                  waitingAction.State = ActionStateType.DoAsap;
                  waitingAction.ScheduledFor = null;
               }
            }
         }
      }


      /// <summary>
      /// Sets DoToday on actions that are DoAsap, open, not deleted, have a due date and have
      /// DueDays of zero or less. DoTodayWasSet records that this pass has acted, so if DoToday is
      /// later cleared, this pass does not set it again while that flag stays set.
      /// </summary>
      private void CleanUpDoTodayActions()
      {
         //Find all actions where the DoToday is not set and the DueDate is in the
         //past
         foreach (IAction action in GetActions())
         {
            //Ignore done, deleted, non waiting actions and actions which has no due date
            //or are already set to do today
            if (action.Done || action.IsDeleted || action.State != ActionStateType.DoAsap
                || action.DueDays > 0 || !action.HasDueDate || action.DoTodayWasSet)
               continue;
            // An action with DueDays 0 or -3 gets here, while one with DueDays 1 was skipped
            // above.
            action.DoToday = true;
            action.DoTodayWasSet = true;
         }
      }

      /// <summary>
      /// Let checks all templates which creates a new action.
      /// </summary>
      protected void RecalculateTemplates()
      {
         // Created actions are collected first and added only after the loop, because adding to
         // Core.Items inside a loop over it would change the collection under the foreach. Each
         // template receives today's date and all items.
         List<IItemBase> createdActions = new List<IItemBase>();
         foreach (IItemBase actionCreatingEntity in Core.Items)
         {
            ActionTemplate actionTemplate = actionCreatingEntity as ActionTemplate;
            if (actionTemplate != null)
            {
               createdActions.AddRange(actionTemplate.CreateActions(DateTime.Today,
                                                                    Core.Items));
            }
         }

         //Add all created actions.
         foreach (IItemBase createdAction in createdActions)
         {
            // Each created action enters through Core.Items.Add, like any other new item.
            Core.Items.Add(createdAction);
         }
      }

      /// <summary>
      /// Duplicates an action.
      /// </summary>
      /// <param name="action">The action.</param>
      public void DuplicateAction(IAction action)
      {
         // Clone must return an Action, as the cast requires. The copy gets its own id so it is a
         // separate item, and its Template link is cleared so it is not tied to the original's
         // template.
         Action newAction = (Action) action.Clone();
         newAction.Id = Guid.NewGuid();
         newAction.Template = null;
         AddActionItem(newAction);
      }

      /// <summary>
      /// Duplicates an action template.
      /// </summary>
      /// <param name="actionTemplate">The action template.</param>
      public void DuplicateActionTemplate(IActionTemplate actionTemplate)
      {
         // The clone gets a fresh id. All other settings, such as project and schedule, are
         // whatever Clone copied.
         ActionTemplate newActionTemplate = (ActionTemplate) actionTemplate.Clone();
         newActionTemplate.Id = Guid.NewGuid();
         AddActionTemplateItem(newActionTemplate);
      }

      /// <summary>
      /// Converts an action to an action template. Adds the template and removes
      /// the action.
      /// </summary>
      public void ConvertActionToTemplate(IAction action)
      {
         // Only title, notes, DoToday and tags are carried over. Period, dates, project and
         // template type stay as a new ActionTemplate has them.
         ActionTemplate newActionTemplate = new ActionTemplate();
         newActionTemplate.Title = action.Title;
         newActionTemplate.Notes = action.Notes;
         newActionTemplate.DoToday = action.DoToday;
         newActionTemplate.Tags.AddRange(action.Tags);
         newActionTemplate.Id = Guid.NewGuid();
         Core.Items.Add(newActionTemplate);

         // The action is soft-deleted, as RemoveAction does, so it remains in Core.Items next to
         // the new template.
         action.IsDeleted = true;
      }

      /// <summary>
      /// Gets a specified tag by title.
      /// </summary>
      /// <param name="title">The title.</param>
      public ITag GetTag(string title)
      {
         return Core.GetTag(title);
      }

      /// <summary>
      /// Moves the action to a specified position.
      /// </summary>
      /// <param name="moveAction">The move action.</param>
      /// <param name="toAction">To action.</param>
      public void MoveActionToPosition(IAction moveAction, IAction toAction)
      {
         // Moves moveAction into toAction's place and shifts the actions between them by one.
         // Example with A,B,C,D at ids 0 to 3: moving A onto C gives B and C ids 0 and 1 and A id
         // 2, so the order is B,C,A,D. Moving D onto B gives B and C ids 2 and 3 and D id 1, so
         // the order is A,D,B,C.
         try
         {
            // Change events are off while many CustomSortId values change. The finally block turns
            // them back on even if an exception occurs.
            Core.DisableChangeEvents();
            // OrderBy is stable, so actions sharing a CustomSortId keep their Core.Items order
            // before being renumbered. Soft-deleted actions take part too.
            List<IAction> actions = GetActions().OrderBy(i => i.CustomSortId).ToList();
            
            //Ensure that all items has a valid sort id.
            for (int i = 0; i < actions.Count; i++)
            {
               // Renumbering to 0..n-1 makes list index and sort id equal, which the shifting
               // below relies on.
               actions[i].CustomSortId = i;
            }

            // Read after the renumbering, so this is toAction's new index, not its old sort id.
            int tmpId = toAction.CustomSortId;
            // If moveAction and toAction are the same, both indexes match. The else loop then runs
            // zero times, and the id is rewritten unchanged.
            int moveAt = actions.IndexOf(moveAction);
            int moveTo = actions.IndexOf(toAction);
            if (moveAt < moveTo)
            {
               // Moving down the list: the actions after moveAction, up to and including toAction,
               // each move one place up.
               for (int i = moveAt + 1; i < moveTo + 1; i++)
               {
                  actions[i].CustomSortId -= 1;
               }
               moveAction.CustomSortId = tmpId;
            }
            else
            {
               // Moving up the list: the actions from toAction to just before moveAction each move
               // one place down.
               for (int i = moveTo; i < moveAt; i++)
               {
                  actions[i].CustomSortId += 1;
               }
               moveAction.CustomSortId = tmpId;
            }
         }
         finally
         {
            Core.EnableChangeEvents();
            // Set in finally, so the core is flagged as changed even when the move throws partway.
            Core.HasChanges = true;
         }
      }

      /// <summary>
      /// Resets the custom sort order of the actions by a specified view sorter.
      /// </summary>
      /// <param name="currentSorter">The selected view sorter.</param>
      public void ResetSortOrderBy(IViewSorter currentSorter)
      {
         // Numbers the actions 0..n-1 in the order currentSorter gives them, so the custom order
         // starts as a copy of that view. currentSorter is dereferenced and must not be null.
         try
         {
            Core.DisableChangeEvents();
            // The cast back to IAction below holds because the list is built only from GetActions.
            List<IItemBase> actions = currentSorter.Sort(GetActions().Cast<IItemBase>()).ToList();

            //Ensure that all items has a valid sort id.
            for (int i = 0; i < actions.Count; i++)
            {
               ((IAction)actions[i]).CustomSortId = i;
            }
         }
         finally
         {
            Core.EnableChangeEvents();
            Core.HasChanges = true;
         }
      }

      /// <summary>
      /// Gets all sub projects of a project.
      /// </summary>
      /// <param name="project">The project.</param>
      public IEnumerable<IProject> GetSubProjects(IProject project)
      {
         // Returns all descendants: direct children in title order first, then each child's
         // descendants appended in turn. Example: P has children A and B, A has A1 and B has B1,
         // so the result is A, B, A1, B1. The recursion ends only if the Parent links contain no
         // cycle.
         IEnumerable<IProject> projects = GetProjects();
         IEnumerable<IProject> subProjects = projects.Where(p => p.Parent == project);
         List<IProject> projectList = new List<IProject>();

         projectList.AddRange(subProjects);
         foreach (IProject p in subProjects)
         {
            projectList.AddRange(GetSubProjects(p));
         }
         return projectList;
      }

      /// <summary>
      /// Gets all persons.
      /// </summary>
      public IEnumerable<IContact> GetUsers()
      {
         // Deferred query over Core.Items in collection order. ItemDeleted uses it to reset
         // ContactGroup and to strip deleted tags.
         return Core.Items.Where(o => o is IContact).Select(o => (IContact) o);
      }

      /// <summary>
      /// Adds the user.
      /// </summary>
      /// <param name="firstname">The firstname.</param>
      /// <param name="lastname">The lastname.</param>
      /// <param name="eMails">The e mails.</param>
      /// <param name="tags">The tags.</param>
      /// <param name="privatePhone">The private phone.</param>
      /// <param name="privateFax">The private fax.</param>
      /// <param name="businessPhone">The business phone.</param>
      /// <param name="businessFax">The business fax.</param>
      /// <param name="mobilePhone">The mobile phone.</param>
      /// <param name="company">The company.</param>
      /// <param name="imageRaw">The image raw.</param>
      /// <param name="priority">The priority.</param>
      /// <param name="lastContact">The last contact.</param>
      public IContact AddUser(string firstname, string lastname, IEnumerable<string> eMails, IEnumerable<ITag> tags,
                                     string privatePhone, string privateFax, string businessPhone, string businessFax,
                                     string mobilePhone, string company, IReference imageRaw,
                                     ActionPriorityType priority, DateTime lastContact)
      {
         // Builds a User and adds it through the private overload. No id is assigned here;
         // ItemAdding generates one when the id is empty.
         User newUser = new User();
         newUser.Firstname = firstname;
         newUser.Lastname = lastname;
         Extension.AddRange(newUser.EMails, eMails);
         newUser.Tags.AddRange(tags);
         newUser.PrivatePhone = privatePhone;
         newUser.PrivateFax = privateFax;
         newUser.BusinessPhone = businessPhone;
         newUser.BusinessFax = businessFax;
         newUser.MobilePhone = mobilePhone;
         newUser.Company = company;
         newUser.ImageRaw = imageRaw;
         newUser.Priority = priority;
         newUser.LastContact = lastContact;

         return AddUser(newUser);
      }

      IContact AddUser(IContact newUser)
      {
         // Shared tail of AddUser: puts the contact into Core.Items and returns the same instance.
         Core.Items.Add(newUser);
         return newUser;
      }

      /// <summary>
      /// Removes the user.
      /// </summary>
      /// <param name="user">The user.</param>
      public void RemoveUser(IContact user)
      {
         // Removal notifications for contacts come from ItemDeleted, which raises UserDeleted for
         // User instances only.
         Core.Items.Remove(user);
      }

      /// <summary>
      /// Gets all of the user contact groups.
      /// </summary>
      public IEnumerable<IContactGroup> GetUserContactGroups()
      {
         // Used by ValidateSubEntries to resolve contact groups and by RecalculateContactRatings
         // to walk every group.
         return Core.Items.Where(o => o is IContactGroup).Select(o => (IContactGroup) o);
      }

      /// <summary>
      /// Adds a user contact group.
      /// </summary>
      /// <param name="title">The title.</param>
      /// <param name="daysPerContact">The days per contact.</param>
      public void AddUserContactGroup(string title, double daysPerContact)
      {
         // The group is not returned; callers find it again through GetUserContactGroups. Its id
         // comes from ItemAdding when it is still Guid.Empty.
         UserContactGroup ucg = new UserContactGroup();
         ucg.Title = title;
         ucg.DaysPerContact = daysPerContact;

         Core.Items.Add(ucg);
      }

      /// <summary>
      /// Removes the contact group.
      /// </summary>
      /// <param name="contactGroup">The contact group.</param>
      public void RemoveContactGroup(IContactGroup contactGroup)
      {
         // Contacts in the removed group are detached in ItemDeleted, not here.
         Core.Items.Remove(contactGroup);
      }

      /// <summary>
      /// For each group, works out a period length from all items, then updates the rating of each
      /// user the group selects. The loops cast to UserContactGroup and User, so they expect groups
      /// and contacts of those classes.
      /// </summary>
      private void RecalculateContactRatings()
      {
         IEnumerable<IContactGroup> contactGroups = GetUserContactGroups();
         IList<IItemBase> items = Core.Items;
         double periodLength;

         foreach (UserContactGroup group in contactGroups)
         {
            periodLength = group.CalculatePeriodLength(items);
            foreach (User user in group.SelectUsers(items))
            {
               // A group with DaysPerContact of 0 or less has no contact interval. Its users get
               // ContactRequired false, and their rating is left as it was.
               if (group.DaysPerContact > 0)
               {
                  user.UpdateContactRating(group.ComputeOverdueRatio(user, periodLength));
                  // A rating above 1 switches ContactRequired on; a rating of 1 or less leaves the
                  // flag as it was, so this branch never switches it off. Example: 1.2 sets the
                  // flag, while 0.8 changes nothing.
                  if (user.ContactRating > 1)
                     user.ContactRequired = true;
               }
               else
               {
                  user.ContactRequired = false;
               }
            }
         }
      }
   }
}
