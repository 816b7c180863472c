#region

using System;
using Obvevan.Addins.Sdk;

#endregion

namespace Obvevan.Core
{
    /// <summary>
    /// Provides additional settings (for filtering) for each of the available filters.
    /// </summary>
    [Serializable]
    public abstract class ViewFilterOption
    {
        /// <summary>
        /// All three default to false, and with [Serializable] these fields are what gets stored.
        /// </summary>
        private bool defaultSetting;
        private bool isUserConfigurable;
        private bool isEnabled;

        /// <summary>
        /// Gets the name of the available option.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Filters the item by this method.
        /// </summary>
        /// <param name="item">An IItemBase.</param>
        /// <returns>True when the item should be included in the list. False, if it should be remoced.</returns>
        public abstract bool Filter(IItemBase item);

        /// <summary>
        /// Gets or sets a value indicating whether this ViewFilterOption is user configurable.
        /// </summary>
        public bool IsUserConfigurable
        {
            get { return isUserConfigurable; }
            set { isUserConfigurable = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the current state of the filter. (deprecated)
        /// </summary>
        public bool DefaultSetting
        {
            get { return defaultSetting; }
            set
            {
                // Setting DefaultSetting also overwrites IsEnabled, while setting IsEnabled leaves
                // DefaultSetting alone. Assign DefaultSetting first, or a later IsEnabled value is
                // lost.
                defaultSetting = value;
                IsEnabled = value;
            }
        }
    }

}
