using System.Windows.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Properties;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// The to-do mode's section: the action lists and one entry per project. The selected entry
    /// is the communicator's action filter; an action dragged onto an entry is assigned to it.
    /// </summary>
    internal sealed class TodoViewFilterList : ViewFilterList
    {
        private TreeViewItem projects;

        /// <summary>
        /// Do today is selected first when the settings ask for it, otherwise Do next.
        /// </summary>
        protected override void BuildFilterList()
        {
            base.BuildFilterList();
            projects = null;
            if (Communicator == null || Communicator.IsLocked)
            {
                return;
            }

            var process = new TreeViewItem { Header = new ViewCategoryTreeViewItem("FILTER_CATEGORY_PROCESS".Localize()), IsExpanded = true };
            process.Items.Add(new ViewTreeViewItem(new ProcessThoughtsFilter()));
            treeView1.Items.Add(process);

            var doNow = new TreeViewItem { Header = new ViewCategoryTreeViewItem("FILTER_CATEGORY_DO".Localize()), IsExpanded = true };
            doNow.Items.Add(new ViewTreeViewItem(new DoTodayFilter()) { IsSelected = ManagerCore.Settings.SelectDoTodayOnUnlock });
            doNow.Items.Add(new ViewTreeViewItem(new DoNextFilter()) { IsSelected = !ManagerCore.Settings.SelectDoTodayOnUnlock });
            treeView1.Items.Add(doNow);

            var review = new TreeViewItem { Header = new ViewCategoryTreeViewItem("FILTER_CATEGORY_REVIEW".Localize()), IsExpanded = true };
            review.Items.Add(new ViewTreeViewItem(new ReviewDelegatedFilter()));
            review.Items.Add(new ViewTreeViewItem(new ReviewScheduledFilter()));
            review.Items.Add(new ViewTreeViewItem(new ReviewSomedayFilter()));
            review.Items.Add(new ViewTreeViewItem(new ReviewHoldFilter()));
            review.Items.Add(new ViewTreeViewItem(new ReviewDeletedFilter()));
            review.Items.Add(new ViewTreeViewItem(new TemplatesFilter()));
            review.Items.Add(new ViewTreeViewItem(new TagsFilter()));
            treeView1.Items.Add(review);

            projects = new TreeViewItem { Header = new ViewCategoryTreeViewItem("FILTER_CATEGORY_PROJECTS".Localize()), IsExpanded = true };
            treeView1.Items.Add(projects);
            FillProjects();
        }

        protected override void SelectedFilterChanged(ViewFilter viewFilter)
        {
            Communicator.SelectedActionFilter = viewFilter;
        }

        /// <summary>
        /// A project's entry, selected by the right click, offers editing and removing the project.
        /// </summary>
        protected override void ShowContextMenu(TreeViewItem item)
        {
            var treeViewItem = item as ViewTreeViewItem;
            if (treeViewItem == null || !(treeViewItem.Filter is ReviewProjectFilter))
            {
                return;
            }

            var contextMenu = new ContextMenu { PlacementTarget = this };
            contextMenu.Items.Add(new IconMenuItem("PROJECT_PROPERTIES_TITLE".Localize(), "Resources/Filter.Project.png", Obvevan.Client.CommandBindings.TagProject));
            contextMenu.Items.Add(new IconMenuItem(WindowTitles.Default_Delete, ImageProvider.Default_Icon_Delete16, Obvevan.Client.CommandBindings.RemoveProject));
            contextMenu.IsOpen = true;
        }

        protected internal override void OnCommunicatorChanging()
        {
            base.OnCommunicatorChanging();
            if (Communicator != null)
            {
                Communicator.ActionAdded -= OnActionAdded;
                Communicator.ActionChanged -= OnActionChanged;
                Communicator.ActionDeleted -= OnActionAdded;
                Communicator.ActionTemplateAdded -= OnActionTemplateAdded;
                Communicator.ActionTemplateDeleted -= OnActionTemplateAdded;
                Communicator.ActionTagAdded -= OnActionTagAdded;
                Communicator.ActionTagDeleted -= OnActionTagAdded;
                Communicator.ProjectAdded -= OnProjectAdded;
                Communicator.ProjectChanged -= OnProjectChanged;
                Communicator.ProjectDeleted -= OnProjectAdded;
            }
        }

        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();
            if (Communicator != null)
            {
                Communicator.ActionAdded += OnActionAdded;
                Communicator.ActionChanged += OnActionChanged;
                Communicator.ActionDeleted += OnActionAdded;
                Communicator.ActionTemplateAdded += OnActionTemplateAdded;
                Communicator.ActionTemplateDeleted += OnActionTemplateAdded;
                Communicator.ActionTagAdded += OnActionTagAdded;
                Communicator.ActionTagDeleted += OnActionTagAdded;
                Communicator.ProjectAdded += OnProjectAdded;
                Communicator.ProjectChanged += OnProjectChanged;
                Communicator.ProjectDeleted += OnProjectAdded;
            }
        }

        private void OnActionAdded(IAction action)
        {
            UpdateCounts();
        }

        private void OnActionChanged(IAction action, string fieldname)
        {
            UpdateCounts();
        }

        private void OnActionTemplateAdded(IActionTemplate template)
        {
            UpdateCounts();
        }

        private void OnActionTagAdded(ITag tag)
        {
            UpdateCounts();
        }

        private void OnProjectAdded(IProject project)
        {
            FillProjects();
        }

        private void OnProjectChanged(IProject project, string fieldname)
        {
            FillProjects();
        }

        /// <summary>
        /// The selected project stays selected when the entries are made anew.
        /// </summary>
        private void FillProjects()
        {
            if (projects != null && Communicator != null && !Communicator.IsLocked)
            {
                var selected = Communicator.SelectedActionFilter as ReviewProjectFilter;
                projects.Items.Clear();
                foreach (IProject project in Communicator.TorlaLin.GetProjects())
                {
                    var filter = new ReviewProjectFilter(project) { Communicator = Communicator };
                    projects.Items.Add(new ViewTreeViewItem(filter) { IsSelected = selected != null && selected.Project == project });
                }

                UpdateCounts();
            }
        }
    }
}
