using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Windows;
using Obvevan.Client.Windows;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Forms = System.Windows.Forms;

namespace Obvevan.Client
{
    /// <summary>
    /// The program (the 004 files call it ObvevanApplication): the licence, the communicator and the
    /// main window, and what keeps the program at hand while that window is closed: the tray icon
    /// with the quick window, the global hotkey, and the lock and save after the idle minutes or
    /// with the system's lock that the settings ask for.
    /// </summary>
    internal sealed class App : Application
    {
        /// <summary>
        /// WM_HOTKEY, and the id the global hotkey is registered under.
        /// </summary>
        private const int WmHotkey = 0x0312;
        private const int HotkeyId = 1;

        private ClientCommunicator communicator;
        private MainWindow mainWindow;
        private QuickWindow quickWindow;
        private Forms.NotifyIcon trayIcon;
        private TrayIconType? shownTrayIcon;
        private string registeredHotkey;
        private DispatcherTimer idleTimer;
        private bool exiting;

        /// <summary>
        /// The prefix of this program's manifest resources, such as the tray icons
        /// "{AssemblyName}.Resources.images.{TrayIconType}.ico".
        /// </summary>
        internal static string AssemblyName
        {
            get { return typeof(App).Assembly.GetName().Name; }
        }

        [STAThread]
        internal static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The program stays in the tray when its windows close; only ExitApplication ends it.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            DispatcherUnhandledException += OnDispatcherUnhandledException;
            // The template and brush every list entry (ExpandableItem) asks for.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/004/Controls/ExpandableItemResources.xaml", UriKind.Relative) });

            if (ExtensionHelper.AlreadyRunning())
            {
                Shutdown();
                return;
            }

            // Nothing opens before the licence is accepted; declining ends the program.
            if (!ManagerCore.Settings.LicenseAccepted)
            {
                if (new LicenseWindow().ShowDialog() != true)
                {
                    Shutdown();
                    return;
                }

                ManagerCore.Settings.LicenseAccepted = true;
            }

            communicator = new ClientCommunicator(AskPassword);
            communicator.CheckForUpdatesIfDue();

            trayIcon = new Forms.NotifyIcon { Text = "Obvevan" };
            trayIcon.MouseClick += TrayIconMouseClick;
            trayIcon.MouseDoubleClick += TrayIconMouseDoubleClick;
            ComponentDispatcher.ThreadFilterMessage += ThreadFilterMessage;
            SystemEvents.SessionSwitch += SystemSessionSwitch;
            idleTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(30) };
            idleTimer.Tick += IdleTimerTick;
            idleTimer.Start();
            ApplySettings();

            if (ManagerCore.Settings.ShowObvevanOnStartup)
            {
                ShowMainWindow();
            }

            if (ManagerCore.Settings.UnlockObvevanOnStartup)
            {
                communicator.Unlock();
            }
        }

        /// <summary>
        /// Ends the program: the main window closes and saves, the store is locked (syncs on lock,
        /// save, settings), and the tray icon and the hotkey are given back.
        /// </summary>
        internal void ExitApplication()
        {
            if (exiting)
            {
                return;
            }

            exiting = true;
            if (mainWindow != null)
            {
                mainWindow.Close();
            }

            if (quickWindow != null)
            {
                quickWindow.Close();
            }

            idleTimer?.Stop();
            SystemEvents.SessionSwitch -= SystemSessionSwitch;
            if (registeredHotkey != null)
            {
                UnregisterHotKey(IntPtr.Zero, HotkeyId);
            }

            trayIcon?.Dispose();
            communicator?.Dispose();
            Shutdown();
        }

        /// <summary>
        /// Asks for a new action and adds it to the list the user picks.
        /// </summary>
        internal void ShowAddActionWindow()
        {
            var window = new AddActionWindow(communicator, string.Empty);
            if (window.ShowDialog() == true)
            {
                communicator.TorlaLin.AddAction(window.ActionTitle, window.Description, window.Tags, window.References, window.SelectedFilter);
            }
        }

        /// <summary>
        /// The communicator's password callback. The core asks from its synchronisation thread, so
        /// the window opens on this program's thread. Null when the user cancels.
        /// </summary>
        private SecureString AskPassword(string name)
        {
            return Dispatcher.Invoke(() =>
            {
                var window = new LogOnWindow(name);
                return window.ShowDialog() == true ? window.Password : null;
            });
        }

        /// <summary>
        /// The user chooses to continue or to quit.
        /// </summary>
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            if (new ErrorWindow(e.Exception).ShowDialog() != true)
            {
                ExitApplication();
            }
        }

        /// <summary>
        /// Shows the main window, a new one when the last one was closed.
        /// </summary>
        private void ShowMainWindow()
        {
            // MainWindow closes itself while locked when HideObvevanWhenLocked is set, so then it
            // opens only unlocked.
            if (communicator.IsLocked && ManagerCore.Settings.HideObvevanWhenLocked)
            {
                communicator.Unlock();
                if (communicator.IsLocked)
                {
                    return;
                }
            }

            if (mainWindow == null)
            {
                mainWindow = new MainWindow(this) { Communicator = communicator };
                mainWindow.Closing += MainWindowClosing;
                mainWindow.Closed += (sender, e) => mainWindow = null;
                MainWindow = mainWindow;
            }

            mainWindow.Show();
            if (mainWindow.WindowState == WindowState.Minimized)
            {
                mainWindow.WindowState = WindowState.Normal;
            }

            mainWindow.Activate();
        }

        /// <summary>
        /// MainWindow minimizes itself before it closes; with MinimizeOnClose it stays so.
        /// </summary>
        private void MainWindowClosing(object sender, CancelEventArgs e)
        {
            if (!exiting && ManagerCore.Settings.MinimizeOnClose)
            {
                e.Cancel = true;
            }
        }

        private void ShowQuickWindow()
        {
            if (quickWindow == null)
            {
                quickWindow = new QuickWindow { Communicator = communicator };
                quickWindow.Closed += (sender, e) =>
                {
                    quickWindow.Communicator = null;
                    quickWindow = null;
                };
            }

            quickWindow.Show();
            quickWindow.Activate();
        }

        private void TrayIconMouseClick(object sender, Forms.MouseEventArgs e)
        {
            if (e.Button == Forms.MouseButtons.Left)
            {
                if (ManagerCore.Settings.ShowQuickWindowOnSingleClick)
                {
                    ShowQuickWindow();
                }
                else
                {
                    ShowMainWindow();
                }
            }
        }

        private void TrayIconMouseDoubleClick(object sender, Forms.MouseEventArgs e)
        {
            if (e.Button == Forms.MouseButtons.Left)
            {
                ShowMainWindow();
            }
        }

        /// <summary>
        /// The hotkey is registered for this thread, so its message comes without a window.
        /// </summary>
        private void ThreadFilterMessage(ref MSG msg, ref bool handled)
        {
            if (msg.message == WmHotkey && (int)msg.wParam == HotkeyId)
            {
                ShowMainWindow();
                handled = true;
            }
        }

        private void SystemSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e.Reason == SessionSwitchReason.SessionLock && ManagerCore.Settings.LockObvevanWhenSystemLock)
            {
                Dispatcher.BeginInvoke(new System.Action(communicator.Lock));
            }
        }

        /// <summary>
        /// Follows the settings, which the interface page may change at any time: the tray icon's
        /// image and the global hotkey. Then locks, or saves, once the user has been idle for the
        /// minutes the settings give; not while a dialog is open, which may still work on the data.
        /// </summary>
        private void IdleTimerTick(object sender, EventArgs e)
        {
            ApplySettings();
            if (communicator.IsLocked || ComponentDispatcher.IsThreadModal)
            {
                return;
            }

            var settings = ManagerCore.Settings;
            double idleMinutes = IdleHelper.GetInactiveTime().TotalMinutes;
            if (settings.LockOnIdleTime > 0 && idleMinutes >= settings.LockOnIdleTime)
            {
                communicator.Lock();
            }
            else if (settings.SaveOnIdleTime > 0 && idleMinutes >= settings.SaveOnIdleTime)
            {
                communicator.SaveToFile(false);
            }
        }

        private void ApplySettings()
        {
            var settings = ManagerCore.Settings;
            if (shownTrayIcon != settings.TrayIcon)
            {
                using (Stream stream = typeof(App).Assembly.GetManifestResourceStream($"{AssemblyName}.Resources.images.{settings.TrayIcon}.ico"))
                {
                    if (stream != null)
                    {
                        trayIcon.Icon = new System.Drawing.Icon(stream);
                    }
                }

                shownTrayIcon = settings.TrayIcon;
                trayIcon.Visible = true;
            }

            string hotkey = settings.GlobalHotkeyEnable ? settings.GlobalHotkeySys + "+" + settings.GlobalHotkey : null;
            if (hotkey != registeredHotkey)
            {
                if (registeredHotkey != null)
                {
                    UnregisterHotKey(IntPtr.Zero, HotkeyId);
                }

                if (hotkey != null)
                {
                    RegisterHotKey(IntPtr.Zero, HotkeyId, (uint)settings.GlobalHotkeySys, (uint)settings.GlobalHotkey);
                }

                registeredHotkey = hotkey;
            }
        }

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr window, int id, uint modifiers, uint virtualKey);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr window, int id);
    }
}
