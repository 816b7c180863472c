/*
 * One name-value pair, which XmlSerializer writes as the Name and Value attributes of a single
 * Setting element.
 */
using System.Xml.Serialization;

namespace Obvevan.Core
{
    public class ConfiguredSyncSaveSetting
    {
        private string name;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string value;

        [XmlAttribute("Value")]
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
