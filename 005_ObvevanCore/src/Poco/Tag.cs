/*
 * Tags are identified by title: the Guid is an MD5 hash of the title and is not stored. Clone
 * builds a new Tag and fills it through CopyPropertiesFrom while change events are off.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    [Serializable]
    public class Tag : TaggedItem, ITag
    {
        private String title;
        private RgbColor color;

        [Synchronize(SynchronizeAttributeType.Key), NotifyPropertyChanged]
        public String Title { get { return title; } set { SetProperty(ref title, value); } }

        [Synchronize(SynchronizeAttributeType.Synchronize), NotifyPropertyChanged]
        public RgbColor Color { get { return color; } set { SetProperty(ref color, value); } }

        /// <summary>
        /// Tags are known by their title, so the same title gives the same Guid in every store.
        /// </summary>
        [XmlIgnore]
        public override Guid Guid
        {
            get
            {
                // The Guid is recomputed on every read, so changing Title changes it. MD5 gives
                // exactly the 16 bytes the Guid constructor needs, and a null Title hashes the
                // same as an empty one.
                using (MD5 md5 = MD5.Create())
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Title ?? String.Empty)));
            }
        }
        
        public override String ToString() => Title;

        public override IItemBase Clone()
        {
            Tag result = new Tag();
            // Events stay off until the copy is complete.
            result.IsChangeEventsEnabled = false;
            result.CopyPropertiesFrom(this);
            result.IsChangeEventsEnabled = true;

            return result;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            Tag tag = (Tag) itemBase;
            Title = tag.Title;
            Color = tag.Color;
            // Clearing first makes the tag set an exact copy of the source rather than a merge.
            Tags.Clear();
            Tags.AddRange(tag.Tags);
            SynchronizerIDs.CopyFrom(tag.SynchronizerIDs);
        }
    }
}
