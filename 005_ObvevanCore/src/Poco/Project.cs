using System;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A project; its tags apply to its actions too (see TagList).
    /// </summary>
    [Serializable]
    public class Project : TaggedItem, IProject
    {
        private Guid id;
        private string title;
        private RgbColor color;
        private IProject parent;

        [Synchronize(SynchronizeAttributeType.Key), NotifyPropertyChanged]
        public Guid Id { get { return id; } set { SetProperty(ref id, value); } }

        [Synchronize, NotifyPropertyChanged]
        public string Title { get { return title; } set { SetProperty(ref title, value); } }

        [Synchronize, NotifyPropertyChanged]
        public RgbColor Color { get { return color; } set { SetProperty(ref color, value); } }

        [Synchronize, NotifyPropertyChanged]
        public IProject Parent { get { return parent; } set { SetProperty(ref parent, value); } }

        [XmlIgnore]
        public override Guid Guid
        {
            get { return Id; }
        }

        public override IItemBase Clone()
        {
            Project result = new Project { IsChangeEventsEnabled = false };
            result.CopyPropertiesFrom(this);
            result.IsChangeEventsEnabled = true;
            return result;
        }

        internal override void CopyPropertiesFrom(ItemBase itemBase)
        {
            Project project = (Project)itemBase;
            Id = project.Id;
            Title = project.Title;
            Color = project.Color;
            Parent = project.Parent;
            Tags.Clear();
            Tags.AddRange(project.Tags);
            SynchronizerIDs.CopyFrom(project.SynchronizerIDs);
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
