/*
 * Keeps the to-do actions, action templates and projects that live in the shared Core.Items
 * collection, and adds, removes and looks them up there. Items are added straight to Core.Items,
 * and the ItemAdded, ItemChanged and ItemDeleted overrides relink an action's tags, user, project
 * and template, fill in empty ids, and raise this class's events unless Core.IsSyncActive is set.
 * Around each sync, BeforeSync and AfterSync promote scheduled actions, flag due actions for today
 * and let templates generate new actions. Actions are normally only marked deleted and stay in the
 * collection, while projects, templates, tags and pruned actions are removed outright.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;
using Obvevan.Core.Handlers;

namespace Obvevan.Core
{
    public class TodoManager : ManagerBase
    {
        public TodoManager(ManagerCore core)
            : base(core)
        {
        }

        #region Events 

        public event NotifyEventHandler<IAction> ActionAdded;
        public event ItemBaseChangeEventHandler<IAction> ActionChanged;
        public event NotifyEventHandler<IAction> ActionDeleted;

        public event NotifyEventHandler<IActionTemplate> ActionTemplateAdded;
        public event ItemBaseChangeEventHandler<IActionTemplate> ActionTemplateChanged;
        public event NotifyEventHandler<IActionTemplate> ActionTemplateDeleted;

        public event NotifyEventHandler<IProject> ProjectAdded;
        public event ItemBaseChangeEventHandler<IProject> ProjectChanged;
        public event NotifyEventHandler<IProject> ProjectDeleted;

        #endregion

        #region publics

        public IEnumerable<IProject> GetProjects()
        {
            // Projects are matched by the IProject interface and ordered by Title, unlike
            // GetActionTemplates, which matches only the concrete ActionTemplate class.
            return Core.Items.Where(o => o is IProject).OrderBy<IItemBase, String>(o => ((IProject)o).Title).Select(o => (IProject)o);
        }

        public IEnumerable<IAction> GetActions()
        {
            // Actions come back in collection order, unsorted, and include done and deleted ones;
            // the promotion passes and RemoveProject rely on seeing all of them.
            return Core.Items.Where(o => o is IAction).Select(o => (IAction)o);
        }

        IEnumerable<ActionTemplate> GetActionTemplates()
        {
            return Core.Items.Where(o => o is ActionTemplate).Select(o => (ActionTemplate)o);
        }

        public IEnumerable<IItemBase> GetFilteredItems(Func<IItemBase, String, bool, bool> filter, String filterText, IViewSorter sorter, bool includeDeletedOrDone)
        {
            // The filter gets each item with the same filterText and includeDeletedOrDone flag, so
            // it decides on its own how to treat deleted or done items; the query is lazy and runs
            // when enumerated.
            var result = Core.Items.Where(x => filter(x, filterText, includeDeletedOrDone)).Select(o => o);
            // With no sorter the items keep the order of Core.Items.
            if (sorter != null)
                return sorter.Sort(result);
            return result;
        }

        public IProject AddProject(String name, IEnumerable<ITag> tagList, RgbColor color)
        {

            // Each new project gets a fresh Guid; a null tagList simply leaves it untagged.
            Project result = new Project { Id = Guid.NewGuid() };
            result.Title = name;
            result.Color = color;

            if (tagList != null)
                foreach (ITag t in tagList)
                    result.Tags.Add(t);
            return AddProject(result);
        }

        internal IProject AddProject(IProject o)
        {
            // The cast means the project must be an ItemBase, or an InvalidCastException is thrown
            // before anything is added.
            Core.Items.Add((ItemBase)o);
            return o;
        }

        public IAction AddAction(String name, String description, IEnumerable<ITag> tagList, IEnumerable<IReference> references)
        {
            // Change events stay off while the action is built, so filling in tags and references
            // raises no ActionChanged; ItemAdded turns them back on. CreatedOn is DateTime.Today,
            // so its time part is midnight.
            Poco.Action result = new Poco.Action { IsChangeEventsEnabled = false, Id = Guid.NewGuid(), Title = name, CreatedOn = DateTime.Today, Notes = description };

            if (tagList != null)
                foreach (ITag t in tagList)
                    result.Tags.Add(t);

            if (references != null)
                foreach (IReference r in references)
                    result.References.Add(r);

            return AddAction(result);
        }

        public IActionTemplate AddActionTemplate(String title, String notes, IEnumerable<ITag> tags, Int32 createPeriodsInAdvance, DateTime? endDate, Int32 period, Int32 periodCreationPoint, TemplatePeriodCreationType periodCreationType, TemplatePeriodType periodType, DateTime startDate, TemplateType templateType, Boolean createAsDoAsap)
        {
            // No Id is set here; ItemAdded gives a template with an empty Id a fresh Guid.
            Poco.ActionTemplate result = new Poco.ActionTemplate();

            result.Tags.AddRange(tags);

            result.CreatePeriodsInAdvance = createPeriodsInAdvance;
            result.EndDate = endDate;
            result.Period = period;
            result.TemplateType = templateType;
            result.PeriodCreationPoint = periodCreationPoint;
            result.PeriodCreationType = periodCreationType;
            result.PeriodType = periodType;
            result.StartDate = startDate;
            result.Title = title;
            result.Notes = notes;
            result.CreateAsDoAsap = createAsDoAsap;
            Core.Items.Add(result);
            return result;
        }

        internal Poco.Action AddAction(Poco.Action o)
        {
            Core.Items.Add(o);
            return o;
        }

        public void RemoveTag(ITag tag)
        {
            // Removing a tag from the collection is enough here; ItemDeleted then strips it from
            // every action and project.
            Core.Items.Remove((ItemBase)tag);
        }

        public void RemoveAction(IAction action)
        {
            // This is a soft delete: the action stays in Core.Items with IsDeleted set, and only
            // PruneAction takes it out for good.
            action.IsDeleted = true;
        }

        public void RemoveActionTemplate(IActionTemplate template)
        {
            Core.Items.Remove((ItemBase)template);
        }

        public void PruneAction(IAction action)
        {
            // The action is removed first, then the data behind each of its references is released
            // through the core.
            Core.Items.Remove((ItemBase)action);

            //remove any stale references
            foreach (IReference r in action.References)
            {
                Core.RemoveReferenceData(r);
            }
        }

        public void RemoveProject(IProject project)
        {
            // Actions point to the project object itself, so after removal any action, deleted or
            // not, whose Project is this same instance is cleared rather than left pointing at a
            // removed project.
            Core.Items.Remove((ItemBase)project);
            //remove project association from actions
            foreach (IAction a in GetActions())
            {
                if (a.Project == project)
                    a.Project = null;
            }
        }

        protected internal override void ItemAdded(IItemBase item)
        {
            // Added actions may hold placeholder entries (ValidEntry false) for tags, the
            // waiting-for user, project and template; each is swapped for the live item. Tags are
            // resolved by title, the rest by matching Id.
            base.ItemAdded(item);

            if (item is Poco.Action)
            {
                Poco.Action action = item as Poco.Action;
                if (action.Id == null || action.Id == Guid.Empty)
                {
                    // An action added with an empty Id gets a new Guid here, so callers may add
                    // actions without one.
                    action.Id = Guid.NewGuid();

                }

                // This re-enables the change events that AddAction(String, ...) turned off during
                // construction.
                action.IsChangeEventsEnabled = true;

                //check tags
                for (int i = 0; i < action.Tags.Count; i++)
                {
                    ITag tag = action.Tags[i];
                    if (!tag.ValidEntry)
                    {
                        // The tag is replaced in place by index, keeping the order of the action's
                        // tags.
                        action.Tags[i] = GetTag(tag.Title);
                    }
                }

                if (action.WaitingFor != null && !action.WaitingFor.ValidEntry)
                {
                    // The whole collection is scanned and the first item with the same Id wins;
                    // the match is cast to User, so a non-User item with that Id throws. With no
                    // match the placeholder stays.
                    foreach (IItemBase u in Core.Items)
                    {
                        if (action.WaitingFor.SameId(u))
                        {
                            action.WaitingFor = (User)u;
                            break;
                        }
                    }
                }

                if (action.Project != null)
                {
                    if (!action.Project.ValidEntry)
                    {
                        // If no project has the same Id, the action keeps its placeholder project.
                        foreach (IProject p in GetProjects())
                        {
                            if (action.Project.SameId(p))
                            {
                                action.Project = p;
                                break;
                            }
                        }
                    }
                }


                if (action.Template != null)
                {
                    if (!action.Template.ValidEntry)
                    {
                        // Only concrete ActionTemplate items are searched, in collection order,
                        // and the first with the same Id is used.
                        foreach (ActionTemplate p in GetActionTemplates())
                        {
                            if (action.Template.SameId(p))
                            {
                                action.Template = p;
                                break;
                            }
                        }
                    }
                }
            }

            if (item is ActionTemplate)
            {
                ActionTemplate template = item as ActionTemplate;
                if (template.Id == null || template.Id == Guid.Empty)
                {
                    template.Id = Guid.NewGuid();
                }
            }

            // Added events are held back during a sync, so items pulled in by the sync raise no
            // ActionAdded, ProjectAdded or ActionTemplateAdded.
            if (!Core.IsSyncActive)
            {
                if (ActionAdded != null && item is Poco.Action) ActionAdded((Poco.Action)item);

                if (ProjectAdded != null)
                {
                    Poco.Project o = item as Poco.Project;
                    if (o != null) ProjectAdded(o);
                }

                if (ActionTemplateAdded != null)
                {
                    ActionTemplate o = item as ActionTemplate;
                    if (o != null) ActionTemplateAdded(o);
                }
            }
        }

        protected internal override void ItemChanged(IItemBase item, String fieldname)
        {
            base.ItemChanged(item, fieldname);
            // Each changed item raises the event matching its concrete type, with the name of the
            // changed field, and none is raised while a sync is active.
            if (ActionChanged != null)
            {
                Poco.Action o = item as Poco.Action;
                if (o != null && !Core.IsSyncActive)
                    ActionChanged(o, fieldname);
            }
            if (ActionTemplateChanged != null)
            {
                ActionTemplate o = item as ActionTemplate;
                if (o != null && !Core.IsSyncActive)
                    ActionTemplateChanged(o, fieldname);
            }
            if (ProjectChanged != null)
            {
                Project o = item as Project;
                if (o != null && !Core.IsSyncActive)
                    ProjectChanged(o, fieldname);
            }
        }

        protected internal override void ItemDeleted(IItemBase item)
        {
            base.ItemDeleted(item);
            // Deleted events are also held back during a sync.
            if (ActionDeleted != null)
            {
                Poco.Action o = item as Poco.Action;
                if (o != null && !Core.IsSyncActive)
                    ActionDeleted(o);
            }
            if (ActionTemplateDeleted != null)
            {
                ActionTemplate o = item as ActionTemplate;
                if (o != null && !Core.IsSyncActive)
                    ActionTemplateDeleted(o);
            }
            if (ProjectDeleted != null)
            {
                Project o = item as Project;
                if (o != null && !Core.IsSyncActive)
                    ProjectDeleted(o);
            }

            // The tag cleanup runs even while a sync is active. Deleted and done actions are
            // cleaned too, since GetActions returns all of them.
            Poco.Tag tag = item as Poco.Tag;
            if (tag != null)
            {
                foreach (IAction o in GetActions())
                {
                    o.Tags.Remove(tag);
                }
                foreach (IProject p in GetProjects())
                {
                    p.Tags.Remove(tag);
                }
            }
        }

        /// <summary>
        /// The same three steps run before and after a sync, so items pulled in by the sync get
        /// promoted, flagged and generated too. Scheduled actions are promoted first so that ones
        /// just moved to DoAsap can be flagged for today in the same pass.
        /// </summary>
        protected internal override void BeforeSync()
        {
            base.BeforeSync();
            UpdateDelayedStatuses();
            ActivateTodayActions();
            ActionTemplateHandler();
        }

        protected internal override void AfterSync()
        {
            base.AfterSync();
            UpdateDelayedStatuses();
            ActivateTodayActions();
            ActionTemplateHandler();
        }

        void UpdateDelayedStatuses()
        {
            // Any open actions with the Scheduled state which are past their
            // "scheduled for" date are moved to DoAsap to remind the user to
            // deal with them, without giving them a hard due date.
            foreach (IAction action in GetActions())
            {
                // Done and deleted actions are left alone even when their scheduled date has
                // passed.
                if (!action.Done && !action.IsDeleted && action.State == ActionStateType.Scheduled)
                {
                    // Only the date parts are compared, so a Scheduled action scheduled for any time
                    // today is promoted today. A Scheduled action whose ScheduledFor has no value
                    // throws here.
                    if (DateTime.Today >= action.ScheduledFor.Value.Date)
                    {
                        action.State = ActionStateType.DoAsap;
                        // Clearing ScheduledFor together with leaving Scheduled keeps a later pass
                        // from treating the action as still scheduled.
                        action.ScheduledFor = null;
                    }
                }
            }
        }

        //Moves any DoAsap actions into DoToday if they are due today or are overdue 
        void ActivateTodayActions()
        {
            foreach (IAction action in GetActions())
            {
                if (!action.Done && !action.IsDeleted && action.State == ActionStateType.DoAsap)
                {
                    // DoTodayWasSet makes this a one-time flag: an action due today or overdue
                    // (DueDays 0 or -3, with HasDueDate true) gets DoToday once, and if DoToday is
                    // later cleared, no later pass sets it again.
                    if (action.DueDays <= 0 && action.HasDueDate && action.DoTodayWasSet == false)
                    {
                        action.DoToday = true;
                        action.DoTodayWasSet = true;
                    }
                }
            }
        }

        void ActionTemplateHandler()
        {
            // New actions are collected first and added after the loop, because adding to
            // Core.Items while the foreach enumerates it would break the enumeration.
            List<IItemBase> newItems = new List<IItemBase>();

            foreach (IItemBase o in Core.Items)
            {
                ActionTemplate template = o as ActionTemplate;
                if (template != null)
                {
                    // Each template receives today's date and the whole item collection and
                    // returns the actions it creates for this pass.
                    newItems.AddRange(template.CreateActions(DateTime.Today, Core.Items));
                }
            }
            foreach (IItemBase o in newItems)
            {
                Core.Items.Add(o);
            }
        }

        public void DuplicateAction(IAction action)
        {
            // The clone gets a new Id so it is a separate item, and its Template link is cleared
            // so the copy is not tied to the original's template.
            Poco.Action result = (Poco.Action)action.Clone();
            result.Id = Guid.NewGuid();
            result.Template = null;
            // The internal overload adds the clone as it is; ItemAdded then relinks its entries
            // and turns change events on.
            AddAction(result);
        }

        public void ConvertActionToTemplate(IAction action)
        {
            // Only Title, Notes, DoToday and the tags carry over; the template's scheduling fields
            // keep their defaults and can be set afterwards.
            Poco.ActionTemplate result = new ActionTemplate
            {
                Title = action.Title,
                Notes = action.Notes,
                DoToday = action.DoToday,
            };

            result.Tags.AddRange(action.Tags);

            result.Id = Guid.NewGuid();
            Core.Items.Add(result);
            // The original action is only soft-deleted after the template is added, so it remains
            // in Core.Items with IsDeleted set.
            action.IsDeleted = true;
        }

        public ITag GetTag(String title)
        {
            // Tag lookup by title is left to the core; ItemAdded uses it to resolve placeholder
            // tags.
            return Core.GetTag(title);
        }

        #endregion
    }
}
