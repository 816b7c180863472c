/*
 * Shows tag items only, sorted by a tags sorter unless another is chosen. Items can never be
 * assigned to this view.
 */
using Obvevan.Addins.Sdk;
using System.Collections.Generic;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Todo.Filters
{
    public sealed class TagsFilter : ViewFilter
    {
        protected override IViewSorter GetDefaultCurrentSorter()
        {
            // A new sorter instance is created on each call.
            return new TagsSorter();
        }

        public override string GetTitle()
        {
            return Resources2.LocalizedText120(); }

        public override string GetToolTip() { return Resources2.LocalizedText121(); }

        /// <summary>
        /// Text and tag arguments are ignored, so every tag shows whatever the search.
        /// </summary>
        public override bool Filter(IItemBase item, string text, IEnumerable<ITag> filterTags)
        {
            return item is ITag;
        }

        public override bool AssignmentPossible(IItemBase item)
        {
            // This stays consistent with Assign below, which does nothing, so no item can be moved
            // into the tags view.
            return false;
        }

        /// <summary>
        /// Nothing is changed, because a tag view has no state to give an item.
        /// </summary>
        public override void Assign(IItemBase item) {}

        public override string GetImageUrl()
        {
            return "/Resources/Filter.Tags.png";
        }
    }
}
