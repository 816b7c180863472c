namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Available List of themes.
    /// </summary>
    
    public enum ThemeType
    {
        /// <summary>
        /// The default theme.
        /// </summary>
        ObvevanGreen,

        /// <summary>
        /// Office 2007 Blue theme.
        /// </summary>
        OfficeBlue,

        /// <summary>
        /// Office 2007 Black theme.
        /// </summary>
        OfficeBlack,

        /// <summary>
        /// Office 2007 Silver theme.
        /// </summary>
        OfficeSilver,

        /// <summary>
        /// Vista Windows theme.
        /// </summary>
        Vista,

        /// <summary>
        /// Windows 7 Blue theme.
        /// </summary>
        Windows7
    }
}
