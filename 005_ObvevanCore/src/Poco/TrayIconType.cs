namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Available list of icons for the tray icon.
    /// </summary>
    
    public enum TrayIconType
    {
        /// <summary>
        /// The default icon (1).
        /// </summary>
        Default = 0,

        /// <summary>
        /// Icon 2.
        /// </summary>
        Alternative1 = 1,

        /// <summary>
        /// Icon 3.
        /// </summary>
        Alternative2 = 2,

        /// <summary>
        /// Icon 4.
        /// </summary>
        Alternative3 = 3,

        /// <summary>
        /// Icon 5.
        /// </summary>
        Alternative4 = 4,

        /// <summary>
        /// Icon 6.
        /// </summary>
        Alternative5 = 5,

    }

}
