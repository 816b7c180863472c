using System;
using System.Collections.Generic;
using System.Linq;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// The user's settings, kept as XML in the settings file (ManagerCore.LoadSettings and
    /// SaveSettings).
    /// </summary>
    [Serializable]
    public class Settings
    {
        public Settings()
        {
            ConfiguredSyncs = new List<ConfiguredSyncSave>();
            ClearHeadEntries = new List<Node<string>>();
            ViewFilters = new List<ViewFilterSettings>();
            DisplayScaling = ScalingType.Scaling100;
            // Hotkey and HotkeySys have no member 0, so without defaults a new Settings cannot be
            // written.
            GlobalHotkey = Hotkey.A;
            GlobalHotkeySys = HotkeySys.Win;
            // The program starts in the tray; a first start shows its window too.
            ShowObvevanOnStartup = true;
            // The main window folds its section bar at a width of 5 or less; a first start shows it.
            TreeViewWidth = 200;
        }

        public string ObvevanId { get; set; }

        public bool LicenseAccepted { get; set; }

        /// <summary>
        /// One bit per warning the user has not switched off (ObvevanWarnings).
        /// </summary>
        public uint ShowWarning { get; set; }

        public List<ConfiguredSyncSave> ConfiguredSyncs { get; set; }

        public List<Node<string>> ClearHeadEntries { get; set; }

        /// <summary>
        /// The saved state of each view filter, by the filter's id.
        /// </summary>
        public List<ViewFilterSettings> ViewFilters { get; set; }

        public string UpdateUrl { get; set; }

        public string UpdateWorkingPath { get; set; }

        public UpdateFrequencyType UpdateFrequency { get; set; }

        /// <summary>
        /// When the last update check started; UpdateFrequency counts from it.
        /// </summary>
        public DateTime LastUpdateCheck { get; set; }

        public bool CheckForBetaVersion { get; set; }

        public string Language { get; set; }

        public ScalingType DisplayScaling { get; set; }

        public ThemeType Theme { get; set; }

        public TrayIconType TrayIcon { get; set; }

        public double WindowPositionTop { get; set; }

        public double WindowPositionLeft { get; set; }

        public double WindowPositionWidth { get; set; }

        public double WindowPositionHeight { get; set; }

        public int TreeViewWidth { get; set; }

        public int FullSectionEntries { get; set; }

        public int LockOnIdleTime { get; set; }

        public int SaveOnIdleTime { get; set; }

        public bool TerminateOnWindowClose { get; set; }

        public bool HideObvevanWhenLocked { get; set; }

        public bool ShowQuickWindowOnSingleClick { get; set; }

        public bool ShowObvevanOnStartup { get; set; }

        public bool SelectDoTodayOnUnlock { get; set; }

        public bool MinimizeOnClose { get; set; }

        public bool GlobalHotkeyEnable { get; set; }

        public HotkeySys GlobalHotkeySys { get; set; }

        public Hotkey GlobalHotkey { get; set; }

        public bool LockObvevanWhenSystemLock { get; set; }

        public bool UnlockObvevanOnStartup { get; set; }

        /// <summary>
        /// After an update every warning is shown again.
        /// </summary>
        public void ResetAfterUpdate()
        {
            ShowWarning = (uint)ObvevanWarnings.Reset;
        }

        public void LoadClearHeadEntries()
        {
        }

        /// <summary>
        /// The saved state of the filter with this id, added when there is none yet; its
        /// SelectedTags is never null.
        /// </summary>
        public ViewFilterSettings GetViewFilterSettings(string id)
        {
            ViewFilterSettings result = ViewFilters.FirstOrDefault(filter => filter.Id == id);
            if (result == null)
            {
                result = new ViewFilterSettings { Id = id };
                ViewFilters.Add(result);
            }
            if (result.SelectedTags == null)
                result.SelectedTags = new List<Node<string>>();
            return result;
        }
    }
}
