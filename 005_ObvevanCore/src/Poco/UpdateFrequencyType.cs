#region


#endregion

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Update options.
    /// </summary>
    
    public enum UpdateFrequencyType
    {
        /// <summary>
        /// Check for updates and patches manually only.
        /// </summary>
        Manual,

        /// <summary>
        /// Check for updates and patches automatically at every start.
        /// </summary>
        EachStart,

        /// <summary>
        /// Check for updates and patches automatically once a day.
        /// </summary>
        Daily,

        /// <summary>
        /// Check for updates and patches automatically once a week.
        /// </summary>
        Weekly,

        /// <summary>
        /// Check for updates and patches automatically once a month.
        /// </summary>
        Monthly


    }
}
