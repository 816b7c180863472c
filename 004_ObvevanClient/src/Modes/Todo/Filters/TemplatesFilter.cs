/*
 * Shows action templates only, sorted by a templates sorter unless another is chosen. Items can
 * never be assigned to this view.
 */
using Obvevan.Addins.Sdk;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Core;
using System.Collections.Generic;

namespace Obvevan.Client.Modes.Todo.Filters
{
    public sealed class TemplatesFilter: ViewFilter
    {
        protected override IViewSorter GetDefaultCurrentSorter()
        {
            // A new sorter instance is created on each call.
            return new TemplatesSorter();
        }

        public override string GetTitle()
        {
            return Resources2.LocalizedText122(); }

        public override string GetToolTip() { return Resources2.LocalizedText123(); }

        /// <summary>
        /// Text and tag arguments are ignored, so every template shows whatever the search.
        /// </summary>
        public override bool Filter(IItemBase item, string text, IEnumerable<ITag> filterTags)
        {
            return item is IActionTemplate;
        }

        public override bool AssignmentPossible(IItemBase item)
        {
            // This stays consistent with Assign below, which does nothing, so no item can be
            // turned into a template here.
            return false;
        }

        /// <summary>
        /// Nothing is changed, because this view has no state to give an item.
        /// </summary>
        public override void Assign(IItemBase item) {}

        public override string GetImageUrl()
        {
            return "/Resources/Filter.Templates.png";
        }
    }
}
