using System;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Enums referencing warnings which can be disabled by the user.
    /// </summary>
    
    [Flags]
    public enum ObvevanWarnings : uint
    {

        /// <summary>
        /// Asking the user if he wants to migrate to the new Outlook 2010 addin. 
        /// </summary>
        ShowOutlookMigrateWarning = 1,

        /// <summary>
        /// Reset of all warning to true.
        /// </summary>
        Reset = 0xFFFFFFFF
    }

}
