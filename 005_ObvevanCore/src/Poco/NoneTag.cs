using System;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// The system tag "none": stands for items without tags. Its title is the one
    /// ManagerCore.GetTag reads back into a none tag.
    /// </summary>
    [Serializable]
    public class NoneTag : Tag
    {
        public NoneTag()
        {
            Title = "none";
        }
    }
}
