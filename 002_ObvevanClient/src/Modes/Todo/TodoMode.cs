using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Filters;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// The to-do mode: the item ribbon, the action lists in its section and the selected list as
    /// its main content. The ribbon's buttons and the list's keys act on the selected items here.
    /// </summary>
    internal sealed class TodoMode : ItemBaseWindow
    {
        private readonly ItemRibbon ribbon = new ItemRibbon();
        private readonly TodoViewFilterList sectionContent = new TodoViewFilterList();
        private readonly ActionListControl mainContent = new ActionListControl();

        /// <summary>
        /// The list knows its mode from the start: MainWindow hands it the communicator of the
        /// section shown first without setting its mode.
        /// </summary>
        internal TodoMode()
        {
            mainContent.ModeBase = this;
        }

        internal override RibbonBase GetRibbon()
        {
            return ribbon;
        }

        internal override string GetImageLocation()
        {
            return "to-do-option_128x128";
        }

        internal override string GetTitle()
        {
            return "TITLE_TODO_TODOS".Localize();
        }

        internal override ModeControl GetSectionContent()
        {
            return sectionContent;
        }

        internal override ModeControl GetMainContent()
        {
            return mainContent;
        }

        /// <summary>
        /// An action is deleted first, so the deleted list still holds it; deleting it there
        /// removes it for good, with its references.
        /// </summary>
        internal override void OnSelectedItemsDelete()
        {
            DeleteSelectedActions();
        }

        internal void DeleteSelectedActions()
        {
            foreach (IItemBase item in GetSelection())
            {
                var action = item as IAction;
                if (action != null && action.IsDeleted)
                {
                    Communicator.TorlaLin.PruneAction(action);
                }
                else if (action != null)
                {
                    Communicator.TorlaLin.RemoveAction(action);
                }
                else if (item is IActionTemplate)
                {
                    Communicator.TorlaLin.RemoveActionTemplate((IActionTemplate)item);
                }
                else if (item is ITag)
                {
                    Communicator.TorlaLin.RemoveTag((ITag)item);
                }
            }
        }

        internal override void OnSelectedItemsDuplicate()
        {
            foreach (IItemBase item in GetSelection())
            {
                if (item is IAction)
                {
                    Communicator.TorlaLin.DuplicateAction((IAction)item);
                }
                else if (item is IActionTemplate)
                {
                    Communicator.TorlaLin.DuplicateActionTemplate((IActionTemplate)item);
                }
            }
        }

        internal override void OnSelectedItemsConvert()
        {
            foreach (IAction action in GetSelection().OfType<IAction>())
            {
                Communicator.TorlaLin.ConvertActionToTemplate(action);
            }
        }

        internal override void OnSelectedItemsCheckDone()
        {
            foreach (IAction action in GetSelection().OfType<IAction>())
            {
                action.Done = true;
            }

            mainContent.RefreshSelectedItems();
        }

        internal override void OnSelectedItemsDoToday()
        {
            foreach (IAction action in GetSelection().OfType<IAction>())
            {
                action.DoToday = true;
            }

            mainContent.RefreshSelectedItems();
        }

        internal override void OnSelectedItemsSetPriority(ActionPriorityType priority)
        {
            SetPriorityForSelectedActions(priority);
        }

        internal void SetPriorityForSelectedActions(ActionPriorityType priority)
        {
            foreach (IItemBase item in GetSelection())
            {
                if (item is IAction)
                {
                    ((IAction)item).Priority = priority;
                }
                else if (item is IActionTemplate)
                {
                    ((IActionTemplate)item).Priority = priority;
                }
            }

            mainContent.RefreshSelectedItems();
        }

        internal override bool GetInContactContext()
        {
            return false;
        }

        /// <summary>
        /// The order the current view mode shows becomes the list's own order, the one dragging
        /// changes.
        /// </summary>
        internal void ApplyTemplate()
        {
            if (Communicator != null && !Communicator.IsLocked && Communicator.SelectedActionFilter is ActionFilter)
            {
                Communicator.TorlaLin.ResetSortOrderBy(Communicator.SelectedActionFilter.CurrentSorter);
                mainContent.RefreshActions();
            }
        }

        /// <summary>
        /// The ribbon follows the list's selection while the list is shown; leaving it leaves
        /// nothing selected.
        /// </summary>
        internal void SelectedActionToPopupEditor(bool enabled)
        {
            SelectedItems = enabled ? SelectedItems : new List<IItemBase>();
        }

        /// <summary>
        /// The dropped action takes the place of the one it was dropped on.
        /// </summary>
        internal void ChangeFolderSelectedItems(IAction dropped, IAction target)
        {
            if (dropped != null && target != null && dropped != target)
            {
                Communicator.TorlaLin.MoveActionToPosition(dropped, target);
            }
        }

        /// <summary>
        /// A copy, since acting on an item can change the list's selection.
        /// </summary>
        private List<IItemBase> GetSelection()
        {
            return SelectedItems != null ? SelectedItems.ToList() : new List<IItemBase>();
        }
    }
}
