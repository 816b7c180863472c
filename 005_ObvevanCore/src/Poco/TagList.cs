/*
 * Holds an item's tags. When the item is an Action whose project has tags, the list also shows the
 * project's tags after the item's own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    [Serializable]
    public class TagList : ObservableList<ITag>
    {
        private readonly Action action;

        public TagList(IItemBase itemBase)
        {
            action = itemBase as Action;
        }

        protected override List<ITag> List
        {
            get
            {
                if (action == null || 
                    action.Project == null || 
                    action.Project.Tags.Count == 0) return base.List;

                foreach (ITag tag in action.Project.Tags)
                {
                    // Each project tag is removed from the stored list so it cannot appear twice.
                    // The stored list itself changes, while the merged result is a new list.
                    base.List.Remove(tag);
                }

                List<ITag> result = new List<ITag>(base.List);
                result.AddRange(action.Project.Tags);
                return result;
            }
        }
    }
}
