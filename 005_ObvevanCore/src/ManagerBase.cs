/*
 * Turns item notifications from a ManagerCore into tag-specific events and adds tags to it. The
 * constructor subscribes this object's handlers to the core's item-added, item-removed and
 * item-changed notifications and to its sync start and end events. Each item handler acts only on
 * Tag items and raises the matching public event only while no sync is active. Deleting a tag also
 * strips it from the Tags list of every tag the core returns. BeforeSync and AfterSync are empty
 * hooks that derived classes can override.
 */
using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;
using Obvevan.Core.Poco;

namespace Obvevan.Core
{
    public class ManagerBase
    {
        private readonly ManagerCore managerCore;
        internal ManagerBase(ManagerCore core)
        {
            if (core == null)
            {
                // Rejects a null core before any handler is registered, so no partial subscription
                // is left behind.
                throw new ArgumentNullException(@"core");
            }
            managerCore = core;
            core.AddItemAddedHandler(ItemAdded);
            core.AddItemRemovedHandler(ItemDeleted);
            core.AddItemBaseChangeHandler(ItemChanged);
            core.BeforeSync += BeforeSync;
            core.AfterSync += AfterSync;
        }

        protected internal virtual void ItemChanged(IItemBase item, string fieldname)
        {
            var tag = item as Tag;
            if (tag != null && TagChanged != null && !Core.IsSyncActive)
            {
                TagChanged.Invoke(tag, fieldname);
            }
        }

        public ManagerCore Core
        {
            get { return managerCore; }
        }

        public event TagEventHandler TagAdded;
        public event ItemBaseChangeEventHandler<ITag> TagChanged;
        public event TagEventHandler TagDeleted;

        protected internal virtual void ItemDeleted(IItemBase item)
        {
            var tag = item as Tag;
            if (tag != null)
            {
                // Subscribers are silenced during sync, but the cleanup loop below still runs
                // then.
                if(TagDeleted != null && !Core.IsSyncActive)
                    TagDeleted.Invoke(tag);
                // Unlinks the deleted tag from each remaining tag, for example removing it as a
                // parent of a child tag.
                foreach (ITag value in GetTags())
                {
                    value.Tags.Remove(tag);
                }
            }
        }

        protected internal virtual void ItemAdded(IItemBase item)
        {
            var tag = item as Tag;
            if (tag != null && TagAdded != null && !Core.IsSyncActive)
            {
                TagAdded.Invoke(tag);
            }
        }

        protected internal virtual void BeforeSync()
        {
        }

        protected internal virtual void AfterSync()
        {
        }

        public IEnumerable<ITag> GetTags()
        {
            return managerCore.GetTags();
        }

        public void AddTag(string title, IList<ITag> parentTags, RgbColor color)
        {
            var tag = new Tag
            {
                Title = title,
                Color = color,
            };
            // A null parentTags throws here before the tag reaches the core's items.
            foreach (ITag parentTag in parentTags)
            {
                tag.Tags.Add(parentTag);
            }
            managerCore.Items.Add(tag);
        }

        internal void Log(LogMessageType msgType, string msg)
        {
            managerCore.Log(msgType, msg);
        }
    }
}
