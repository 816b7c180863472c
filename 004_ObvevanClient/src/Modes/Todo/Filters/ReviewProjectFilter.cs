using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions of one project; assigning moves an action into the project.
    /// </summary>
    internal sealed class ReviewProjectFilter : ActionFilter
    {
        private readonly IProject project;

        public ReviewProjectFilter(IProject project)
        {
            this.project = project;
        }

        public IProject Project
        {
            get { return project; }
        }

        /// <summary>
        /// One per project, so each project keeps its own sorter and tags.
        /// </summary>
        public override string Id
        {
            get { return base.Id + project.Id; }
        }

        public override string GetImageUrl()
        {
            return "/Resources/Filter.Project.png";
        }

        public override string GetTitle()
        {
            return project.Title;
        }

        public override string GetToolTip()
        {
            return project.Title;
        }

        protected override bool MatchesAction(IAction action, bool includeDone)
        {
            return action.Project == project && !action.IsDeleted && (includeDone || !action.Done);
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            if (action != null)
            {
                action.Project = project;
                action.IsDeleted = false;
            }
        }
    }
}
