using System;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// The filter tag "!title": matches what the wrapped tag does not. Its title is the one
    /// ManagerCore.GetTag reads back into an inverted tag.
    /// </summary>
    [Serializable]
    public class InvertedTag : Tag
    {
        private ITag tag;

        public InvertedTag(ITag tag)
        {
            Tag = tag;
            Title = "!" + tag.Title;
            Color = tag.Color;
        }

        [NotifyPropertyChanged]
        public ITag Tag { get { return tag; } set { SetProperty(ref tag, value); } }
    }
}
