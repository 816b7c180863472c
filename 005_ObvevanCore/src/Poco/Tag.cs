using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Addins.Sdk.Attributes;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    [Serializable]
    public class Tag : TaggedItem, ITag
    {
        [Synchronize(SynchronizeAttributeType.Title), NotifyPropertyChanged]
        public String Title { get; set; }

        [Synchronize(SynchronizeAttributeType.CategoryIDs), NotifyPropertyChanged]
        public RgbColor Color { get; set; }
        
        public override String ToString() => Title;

        public override IItemBase Clone()
        {
            Tag result = new Tag();
            // Change events are off only while the new tag is filled in, then turned back on.
            result.IsChangeEventsEnabled = false;
            result.CopyPropertiesFrom(this);
            result.IsChangeEventsEnabled = true;

            return result;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            // Throws if the source is not a Tag. Tags is cleared first, so the copy replaces the
            // tag list instead of merging into it.
            Tag tag = (Tag) itemBase;
            Title = tag.Title;
            Color = tag.Color;
            Tags.Clear();
            Tags.AddRange(tag.Tags);
            SynchronizerIDs.CopyFrom(tag.SynchronizerIDs);
        }
    }
}
