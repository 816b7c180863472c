using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client
{
    /// <summary>
    /// One mode of the main window: its ribbon tab, its section in the section bar and its main
    /// content. Each Get method returns the same instance on every call.
    /// </summary>
    internal abstract class ModeBase
    {
        private ClientCommunicator communicator;

        /// <summary>
        /// Handed on to the ribbon and the section content. MainWindow gives it to the main content
        /// itself, when the mode's section is shown.
        /// </summary>
        internal ClientCommunicator Communicator
        {
            get { return communicator; }
            set
            {
                communicator = value;
                RibbonBase ribbon = GetRibbon();
                if (ribbon != null)
                {
                    ribbon.Communicator = value;
                }

                ModeControl section = GetSectionContent();
                if (section != null)
                {
                    section.Communicator = value;
                }
            }
        }

        /// <summary>
        /// The items selected in the main content, which the ribbon's commands act on. The ribbon
        /// is told which kinds of item the selection holds.
        /// </summary>
        internal List<IItemBase> SelectedItems
        {
            get { return selectedItems; }
            set
            {
                selectedItems = value;
                RibbonBase ribbon = GetRibbon();
                if (ribbon != null)
                {
                    List<IItemBase> items = value ?? new List<IItemBase>();
                    ribbon.UpdateControls(items.Any(i => i is ITag), items.Any(i => i is IAction), items.Any(i => i is IActionTemplate), items.Any(i => i is IContact));
                }
            }
        }

        private List<IItemBase> selectedItems;

        internal abstract RibbonBase GetRibbon();

        internal abstract string GetImageLocation();

        internal abstract string GetTitle();

        internal abstract ModeControl GetSectionContent();

        internal abstract ModeControl GetMainContent();
    }

    /// <summary>
    /// A mode whose main content lists items; the item ribbon's buttons act on its selection.
    /// </summary>
    internal abstract class ItemBaseWindow : ModeBase
    {
        internal abstract void OnSelectedItemsDelete();

        internal abstract void OnSelectedItemsDuplicate();

        internal abstract void OnSelectedItemsConvert();

        internal abstract void OnSelectedItemsCheckDone();

        internal abstract void OnSelectedItemsDoToday();

        internal abstract void OnSelectedItemsSetPriority(ActionPriorityType priority);

        internal abstract bool GetInContactContext();
    }
}
