using Odyssey.Controls;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// A section of the main window's section bar, for one mode.
    /// </summary>
    internal class ObvevanSection : OutlookSection
    {
        internal ModeBase ModeBase { get; set; }
    }
}
