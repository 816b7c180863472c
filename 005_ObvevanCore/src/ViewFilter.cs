#region

using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;

#endregion

namespace Obvevan.Core
{
    /// <summary>
    /// Defines a ViewFilter on IItemBase.
    /// It provides following functions:
    /// - filtering of a list of IItemBase by:
    ///     - filter options (provided by filter)
    ///     - additional filter options (by ident, keyword)
    ///     - tags
    /// - sorting of a list of IItemBase
    /// - assign tags or termings
    /// </summary>
    /// <remarks>Elements of this can be accessed by obvevan-view-window</remarks>
    
    public abstract class ViewFilter
    {
        #region  Fields 

        /// <summary>
        /// List of action tags.
        /// </summary>
        private IEnumerable<ITag> selectedActionTags;

        /// <summary>
        /// Local reference to the communicator.
        /// </summary>
        private CommunicatorBase communicator;

        /// <summary>
        /// Current sorting option.
        /// </summary>
        private IViewSorter currentSorter;

        /// <summary>
        /// List of available filter options.
        /// </summary>
        private List<ViewFilterOption> availableFilterOptions;

        /// <summary>
        /// List of available sorting options.
        /// </summary>
        private List<IViewSorter> availableSorters;
        #endregion
        #region  Abstract Methods 


        /// <summary>
        /// Gets the image url of the filter for the ribbon; image should be obvevan-view-window 16x16.
        /// </summary>
        /// <returns>The url.</returns>
        public abstract string GetImageUrl();

        /// <summary>
        /// Gets the name of the filter.
        /// </summary>
        /// <returns>Name of the filter.</returns>
        public abstract string GetTitle();

        /// <summary>
        /// Gets the tooltip description of the filter.
        /// </summary>
        /// <returns>Tooltip description of the filter.</returns>
        public abstract string GetToolTip();

        /// <summary>
        /// Filters the list of an IItemBase.
        /// </summary>
        /// <param name="item">IItemBase to filter</param>
        /// <param name="text">Additional filter options (e.g. ident, keyword) from the view</param>
        /// <param name="filterTags">Availabe tag objects for filtering</param>
        /// <returns>Returns true if it's not filtered out</returns>
        public abstract bool Filter(IItemBase item, string text, IEnumerable<ITag> filterTags);

        /// <summary>
        /// Gets a value indicating whether the assignment of action tags or termin is possible.
        /// </summary>
        /// <param name="item">IItemBase to assign</param>
        /// <returns>Returns true when assignment is possible</returns>
        public abstract bool AssignmentPossible(IItemBase item);

        /// <summary>
        /// Assigns selected items (global param)
        /// </summary>
        /// <param name="item">IItemBase to assign</param>
        public abstract void Assign(IItemBase item);

        /// <summary>
        /// Gets the default sorter.
        /// </summary>
        /// <returns>IViewSorter to sort</returns>
        protected abstract IViewSorter GetDefaultCurrentSorter();
        #endregion

        #region Properties 

        /// <summary>
        /// Gets or sets a list of selected action tags via ribbon filter.
        /// </summary>
        public IEnumerable<ITag> SelectedActionTags
        {
            get { return selectedActionTags; }
            set
            {
                selectedActionTags = value;

                // Tags are saved only when a communicator is attached and the stored SelectedTags
                // list exists. Assigning null leaves the saved tags as they were.
                if (selectedActionTags != null && Communicator != null
                    && ManagerCore.Settings.GetViewFilterSettings(this.Id)
                    .SelectedTags != null)
                {
                    ManagerCore.Settings.GetViewFilterSettings(this.Id)
                    .SelectedTags.Clear();

                    // Tags are stored by Title, and the Communicator setter looks them up again by
                    // that title.
                    ManagerCore.Settings.GetViewFilterSettings(this.Id)
                        .SelectedTags.AddRange(selectedActionTags
                        .Select(o => new Node<string>() { Value = o.Title }));
                }
            }
        }

        /// <summary>
        /// Gets or sets the communicator which refers to ManagerCore.
        /// </summary>
        public CommunicatorBase Communicator
        {
            get { return communicator; }
            set
            {
                // Assigning the same communicator again does not reload settings. Only a change to
                // a non-null communicator restores tags and the sorter.
                if (communicator != value)
                {
                    communicator = value;
                    if (communicator != null)
                    {
                        var setting = ManagerCore.Settings.GetViewFilterSettings(this.Id);
                        if (setting != null)
                        {

                            var tags = new List<ITag>();

                            foreach (var actiontag in setting.SelectedTags)
                            {
                                // Saved titles that no longer resolve to a tag are skipped.
                                ITag tag = communicator.TorlaLin.GetTag(actiontag.Value);

                                if (tag != null)
                                {
                                    tags.Add(tag);
                                }
                            }
                            // The field is assigned, not the property, so restoring does not write
                            // the same tags back to settings.
                            selectedActionTags = tags;

                            // test if the stored sorter is available
                            foreach (var sorter in AvailableSorters)
                            {
                                // The match is on the type's full name, as the CurrentSorter
                                // setter writes it. If several sorters match, the last one wins.
                                // If none matches, CurrentSorter keeps falling back to the
                                // default.
                                if (sorter.GetType().FullName
                                    == setting.CurrentSorter)
                                {
                                    this.CurrentSorter = sorter;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the delete button on the ribbon should be available.
        /// </summary>
        public virtual bool AllowDelete
        {
            get
            {
                // Subclasses override this to offer deletion.
                return false;
            }
        }

        #endregion

        #region Filter

        /// <summary>
        /// Uses filter options and actiontags from setting + default filter function.
        /// </summary>
        /// <param name="item">IItemBase to filter</param>
        /// <param name="text">Additional filter options (e.g. ident, keyword) from the view</param>
        /// <returns>Returns true if it's not filtered out</returns>
        public bool Filter(IItemBase item, string text)
        {
            // stop filtering if one of the filter options dont passes
            if (AvailableFilterOptions.Any(o => !o.Filter(item)))
            {
                // One failing option excludes the item, and Any stops at the first failure.
                // IsEnabled is not checked here, so each option decides for itself.
                return false;
            }

            return Filter(item, text, SelectedActionTags);
        }

        /// <summary>
        /// Counts the items passing the DefaultFilter method.
        /// </summary>
        /// <param name="items">list of IItemBase to filter</param>
        /// <returns>Returns count of all available elements filtered with DefaultFilter</returns>
        public int GetMaxCount(IEnumerable<IItemBase> items)
        {
            // This count runs with null text and null tags, so it ignores the selected tags.
            // Subclass Filter implementations must accept both nulls. Example: 10 items pass the
            // options and 4 carry a selected tag, giving GetMaxCount 10 and GetCount 4.
            return items.Count(DefaultFilter);
        }

        /// <summary>
        /// Uses filter options and own Filter for each item 
        /// which passes the filter options.
        /// </summary>
        private bool DefaultFilter(
            IItemBase item, string text, IEnumerable<ITag> filterTags)
        {
            // stop filtering if one of the filter options dont passes
            if (AvailableFilterOptions.Any(o => !o.Filter(item)))
            {
                return false;
            }

            return Filter(item, text, filterTags);
        }

        /// <summary>
        /// Applies the DefaultFilter without filter text and tags.
        /// </summary>
        private bool DefaultFilter(IItemBase item)
        {
            return DefaultFilter(item, null, null);
        }

        /// <summary>
        /// Uses filter options and own Filter for each item 
        /// and sets a filter text and filter tags.
        /// </summary>
        private bool GetCountFilter(
            IItemBase item, string text, IEnumerable<ITag> filterTags)
        {
            // stop filtering if one of the filter options dont passes
            if (AvailableFilterOptions.Any(o => !o.Filter(item)))
            {
                return false;
            }


            return Filter(item, text, filterTags);
        }

        /// <summary>
        /// Applies the GetCountFilter with the selected action tags.
        /// </summary>
        private bool GetCountFilter(IItemBase item)
        {
            // Text is null here, so only the options and the selected tags narrow the count.
            return GetCountFilter(item, null, SelectedActionTags);
        }

        /// <summary>
        /// Uses GetCountFilter and counts all items in the ribbon.
        /// </summary>
        /// <param name="items">All items</param>
        /// <returns>Count of all items</returns>
        public int GetCount(IEnumerable<IItemBase> items)
        {
            return items.Count(GetCountFilter);
        }

        /// <summary>
        /// Gets the string representation (name) of the filter.
        /// </summary>
        public override string ToString()
        {
            return GetTitle();
        }

        #endregion

        /// <summary>
        /// Gets the tooltip string to show on a item. Currently if more than one item is available, the tool tip is not shown.
        /// </summary>
        /// <param name="items">Items for showing the tooltip description. One, two or three items.</param>
        /// <returns>Some description about the given items.</returns>
        /// <remarks>May be not supported in all filters.</remarks>
        public virtual object GetToolTip(IEnumerable<IItemBase> items)
        {
            // Null means no tooltip is shown.
            return null;
        }

        #region  Sorting 

        /// <summary>
        /// Gets the class name as the default id.
        /// </summary>
        /// <remarks>Override for changing. Make sure it stays unique over all filters.</remarks>
        public virtual string Id
        {
            get
            {
                // Name excludes the namespace, so two filter classes with the same name share one
                // settings entry.
                return this.GetType().Name;
            }
        }

        /// <summary>
        /// Inits sorting options.
        /// </summary>
        /// <returns>List of sorter options.</returns>
        public virtual List<IViewSorter> InitAvailableSorters()
        {
            return new List<IViewSorter>();
        }

        /// <summary>
        /// Gets a list of sorting options.
        /// </summary>
        public IList<IViewSorter> AvailableSorters
        {
            get
            {
                // InitAvailableSorters runs on first access, not in the constructor. Its result is
                // cached even when empty, and callers can change the list through IList.
                return availableSorters ?? (availableSorters = InitAvailableSorters());
            }
        }

        /// <summary>
        /// Inits filter options.
        /// </summary>
        /// <returns>List of filter options.</returns>
        public virtual List<ViewFilterOption> InitAvailableFilterOptions()
        {
            return new List<ViewFilterOption>();
        }

        /// <summary>
        /// Gets a list of filter options.
        /// </summary>
        public IEnumerable<ViewFilterOption> AvailableFilterOptions
        {
            get
            {
                // Built once on first access, like AvailableSorters. Every Filter and count call
                // goes through this cached list.
                return availableFilterOptions ??
                    (availableFilterOptions = InitAvailableFilterOptions());
            }
        }

        /// <summary>
        /// Gets or sets the currently selected sorting option.
        /// Try to get it from the filter options setting. If not, the default by profile.
        /// If the filter settings were new => default
        /// </summary>
        public IViewSorter CurrentSorter
        {
            get
            {
                if (currentSorter != null)
                {
                    return currentSorter;
                }

                // The default is cached but not saved to settings; only the setter saves. If
                // GetDefaultCurrentSorter returns null, it is called again on every read.
                return currentSorter = GetDefaultCurrentSorter();
            }

            set
            {
                currentSorter = value;

                // The value must not be null, because its type name is what gets stored.
                ManagerCore.Settings.GetViewFilterSettings(this.Id).CurrentSorter
                    = currentSorter.GetType().FullName;
            }
        }

        #endregion
    }
}
