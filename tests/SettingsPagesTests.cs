using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;
using Xunit;

namespace Obvevan.Tests
{
    public class SettingsPagesTests
    {
        /// <summary>
        /// The settings pages bind their controls by property name; a name the source lacks makes
        /// the control do nothing without any error.
        /// </summary>
        [Theory]
        [InlineData(typeof(Settings), "HideObvevanWhenLocked", "ShowQuickWindowOnSingleClick", "ShowObvevanOnStartup", "SelectDoTodayOnUnlock", "MinimizeOnClose", "Language", "DisplayScaling", "Theme", "GlobalHotkeyEnable", "GlobalHotkeySys", "GlobalHotkey", "TrayIcon")]
        [InlineData(typeof(Settings), "LockObvevanWhenSystemLock", "UnlockObvevanOnStartup", "LockOnIdleTime", "SaveOnIdleTime", "CheckForBetaVersion", "UpdateFrequency")]
        [InlineData(typeof(SynchronizerSettings), "EnableEncryption")]
        [InlineData(typeof(FileSynchronizerSettings), "FileName", "CreateFileBackup")]
        public void EveryNameAPageBindsExistsOnItsSource(System.Type source, params string[] names)
        {
            foreach (string name in names)
            {
                var property = source.GetProperty(name);
                Assert.True(property != null && property.CanRead && property.CanWrite, source.Name + "." + name);
            }
        }
    }
}
