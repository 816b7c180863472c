using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Base of the to-do filters. An action is listed when the filter's own rule takes it, the text
    /// filter is found in its title or notes, and it carries the selected tags (an inverted tag: does
    /// not carry it; the none tag: carries no tag at all). The rule is told whether the user asked
    /// to see done actions too.
    /// </summary>
    internal abstract class ActionFilter : ViewFilter
    {
        private ShowDoneOption showDone;

        protected abstract bool MatchesAction(IAction action, bool includeDone);

        public override bool Filter(IItemBase item, string text, IEnumerable<ITag> filterTags)
        {
            var action = item as IAction;
            return action != null
                   && MatchesAction(action, showDone != null && showDone.IsEnabled)
                   && MatchesText(action, text)
                   && (filterTags == null || filterTags.All(tag => MatchesTag(action, tag)));
        }

        /// <summary>
        /// Open actions can be moved; done ones, tags, templates and contacts cannot.
        /// </summary>
        public override bool AssignmentPossible(IItemBase item)
        {
            var action = item as IAction;
            return action != null && !action.Done;
        }

        public override List<IViewSorter> InitAvailableSorters()
        {
            return new List<IViewSorter> { new ActionListSorter() };
        }

        public override List<ViewFilterOption> InitAvailableFilterOptions()
        {
            showDone = new ShowDoneOption { IsUserConfigurable = true };
            return new List<ViewFilterOption> { showDone };
        }

        protected override IViewSorter GetDefaultCurrentSorter()
        {
            return AvailableSorters[0];
        }

        private static bool MatchesText(IAction action, string text)
        {
            return string.IsNullOrEmpty(text)
                   || (action.Title != null && action.Title.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                   || (action.Notes != null && action.Notes.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private static bool MatchesTag(IAction action, ITag tag)
        {
            if (tag is NoneTag)
            {
                return action.Tags.Count == 0;
            }

            var invertedTag = tag as InvertedTag;
            if (invertedTag != null)
            {
                return !action.Tags.Contains(invertedTag.Tag);
            }

            return action.Tags.Contains(tag);
        }

        /// <summary>
        /// Read by the filter's rule, so it filters nothing itself.
        /// </summary>
        [Serializable]
        private sealed class ShowDoneOption : ViewFilterOption
        {
            public override string Title
            {
                get { return "FILTER_OPTION_SHOW_DONE".Localize(); }
            }

            public override bool Filter(IItemBase item)
            {
                return true;
            }
        }
    }
}
