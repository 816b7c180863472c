using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Settings;

namespace Obvevan.Client
{
    /// <summary>
    /// The settings and tools mode: the tools ribbon, the list of settings pages in its section,
    /// and the selected page as its main content.
    /// </summary>
    internal sealed class AboutMode : ModeBase
    {
        private readonly ToolsRibbon ribbon = new ToolsRibbon();
        private readonly SettingsViewFilterList sectionContent = new SettingsViewFilterList();

        /// <summary>
        /// SettingsViewFilterList puts the selected page in here.
        /// </summary>
        private readonly ModeControl mainContent = new ModeControl();

        internal override RibbonBase GetRibbon()
        {
            return ribbon;
        }

        internal override string GetImageLocation()
        {
            return @"Images\ModeImages\wand.png";
        }

        internal override string GetTitle()
        {
            return WindowTitles.ToolsRibbonTitle();
        }

        internal override ModeControl GetSectionContent()
        {
            return sectionContent;
        }

        internal override ModeControl GetMainContent()
        {
            return mainContent;
        }
    }
}
