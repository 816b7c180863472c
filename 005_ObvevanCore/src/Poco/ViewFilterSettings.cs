/*
 * Holds view filter state as plain get/set properties with no validation: an id, the selected tag
 * nodes and the name of the current sorter. SelectedTags stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Poco
{
    [Serializable]
    public class ViewFilterSettings
    {
        string id;
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        List<Node<string>> selectedTags;
        public List<Node<string>> SelectedTags
        {
            get { return this.selectedTags; }
            set { this.selectedTags = value; }
        }

        string currentSorter;
        public string CurrentSorter
        {
            get { return currentSorter; }
            set { currentSorter = value; }
        }
    }
}
