#region

using System.Collections.Generic;

#endregion

namespace Obvevan.Core.Synchronizer
{
    /// <summary>
    /// List of sync directions available
    /// </summary>
    
    public enum SynchronisationDirection
    {
        /// <summary>
        /// Unknown (not yet decided)
        /// </summary>
        Unknown,
        /// <summary>
        /// Corresponding update is only applied to the torlalin, 
        /// leaving the external system unmodified. 
        /// </summary>
        UpdateLocal,

        /// <summary>
        /// Corresponding update is only applied to the external system, 
        /// leaving the torlalin unmodified. 
        /// </summary>
        UpdateExternal,

        /// <summary>
        /// Corresponding update is not applied.
        /// </summary>
        Ignore,
        /// <summary>
        /// Synchronisation is disabled.
        /// </summary>
        Disabled
        

    }

}
