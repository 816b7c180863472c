/*
 * Base class for tagged items. Each item gets a TagList bound to itself, and the list's add and
 * remove events are passed on as child changes under the Tags property name.
 */
using System;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    [Serializable]
    public abstract class TaggedItem : ItemBase, ITaggedItem
    {
        protected TaggedItem()
        {
            Tags = new TagList(this);
            Tags.ItemAdded += OnTagAdded;
            Tags.ItemRemoved += OnTagRemoved;
        }

        [Synchronize(SynchronizeAttributeType.Synchronize)]
        public IObservableList<ITag> Tags { get; private set; }
        
        private void OnTagAdded(ITag item) => 
            OnChildAdded(nameof(Tags), item);

        private void OnTagRemoved(ITag item) => 
            OnChildRemoved(nameof(Tags), item);
    }
}
