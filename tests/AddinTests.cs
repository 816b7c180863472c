using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Synchronizer.Ftp;
using Obvevan.Synchronizer.Notes;
using Obvevan.Synchronizer.Outlook;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using Tag = Obvevan.Core.Poco.Tag;

namespace Obvevan.Tests
{
    /// <summary>
    /// The synchronizer add-ins, each found by the core's AddinManager in the program's folder and
    /// run through ManagerCore.Synchronize.
    /// </summary>
    public class AddinTests : IDisposable
    {
        private readonly string folder = Path.Combine(TestEnvironment.Home, Guid.NewGuid().ToString());
        private readonly List<ManagerCore> cores = new List<ManagerCore>();
        private readonly string zone = Environment.GetEnvironmentVariable("TZ");

        public AddinTests()
        {
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Disposing saves the settings now rather than from a finalizer while another test runs.
        /// </summary>
        public void Dispose()
        {
            cores.ForEach(core => core.Dispose());
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }

        /// <summary>
        /// The fresh core takes the FTP synchronizer from the saved settings, which hold its password
        /// protected, not plain.
        /// </summary>
        [Fact]
        public void AStoreSyncedToAnFtpServerComesBackIntoAFreshCore()
        {
            var ftpFolder = Path.Combine(folder, "ftp");
            Directory.CreateDirectory(ftpFolder);
            using (var server = new FtpServer(ftpFolder))
            {
                var core = NewCore("one.wmdb");
                var torlaLin = new TorlaLin(core);
                var reference = new Reference { Type = ReferenceType.Copy, Source = ReferenceSource.File, Title = "plan.txt" };
                torlaLin.AddAction("dig", "deep", new ITag[] { new Tag { Title = "garden" } }, new IReference[] { reference });
                torlaLin.AddAction("plant", null, new ITag[0], null);
                torlaLin.AddUser("Ann", "Lee", new[] { "ann@example.org" }, new ITag[0], null, null, null, null, "0170 1", null, null, ActionPriorityType.High, DateTime.Today);
                var data = new byte[] { 1, 2, 3, 250 };
                core.SetReferenceData(reference, data);
                var ftp = AddFtp(core, server.Port);
                Synchronize(core, ftp);
                ManagerCore.SaveSettings();
                Assert.DoesNotContain("secret", File.ReadAllText(PathEx.GetSettingsFile()));
                ManagerCore.LoadSettings();

                var fresh = NewCore("two.wmdb", ManagerCore.Settings.ConfiguredSyncs.Single(s => s.Id == ftp.Id));
                var freshLin = new TorlaLin(fresh);
                Synchronize(fresh, fresh.CustomSynchronizers.Single(), FavorDirectionType.OverwriteLocal);

                Assert.Equal(new[] { "dig", "plant" }, freshLin.GetActions().Select(a => a.Title).OrderBy(t => t));
                var dig = freshLin.GetActions().Single(a => a.Title == "dig");
                Assert.Equal("deep", dig.Notes);
                Assert.Equal("garden", dig.Tags.Single().Title);
                var user = freshLin.GetUsers().Single();
                Assert.Equal(new[] { "Ann", "Lee", "0170 1", "ann@example.org" }, new[] { user.Firstname, user.Lastname, user.MobilePhone, user.EMails.Single() });
                Assert.Equal(ActionPriorityType.High, user.Priority);
                Assert.Equal(data, fresh.GetReferenceData(dig.References.Single()).Data);
            }
        }

        /// <summary>
        /// The file's times are UTC and come in as local times, here those of a machine in Berlin. An
        /// event without an end lasts no time; an all-day event, also a repeated one, starts at midnight
        /// and lasts the day.
        /// </summary>
        [Fact]
        public void TheCalendarImportAddsConfirmedEventsAndDeletesThoseGoneFromTheFile()
        {
            Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
            TimeZoneInfo.ClearCachedData();
            var file = Path.Combine(folder, "calendar.ics");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "calendar.ics"), file);
            var core = NewCore("store.wmdb");
            var torlaLin = new TorlaLin(core);
            var import = core.AddSynchronizer(core.AddinManager.FindAddin("Lotus Notes Synchronizer"));
            var settings = (LotusNotesSynchronizerSettings)import.Settings;
            settings.FileName = file;
            settings.Tag = "calendar";

            Synchronize(core, import);
            var actions = torlaLin.GetActions().OrderBy(a => a.ScheduledFor).ToList();
            Assert.Equal(new[] { "Dentist", "Review: budget, Q2", "Team lunch", "Call the plumber", "Holiday", "Course", "Course" }, actions.Select(a => a.Title));
            Assert.All(actions, a => Assert.Equal(ActionStateType.Scheduled, a.State));
            Assert.All(actions, a => Assert.Equal("calendar", a.Tags.Single().Title));
            var start = new DateTime(2099, 3, 10, 9, 30, 0, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(start.Date, actions[0].ScheduledFor);
            Assert.Equal(start.TimeOfDay, actions[0].StartTime);
            Assert.Equal(45, actions[0].Duration);
            Assert.Equal(0, actions[3].Duration);
            Assert.Equal(new DateTime(2099, 3, 15), actions[4].ScheduledFor);
            Assert.Equal(TimeSpan.Zero, actions[4].StartTime);
            Assert.Equal(24 * 60, actions[4].Duration);
            Assert.Equal(new DateTime?[] { new DateTime(2099, 3, 17), new DateTime(2099, 3, 24) }, actions.Skip(5).Select(a => a.ScheduledFor + a.StartTime));

            File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), @"BEGIN:VEVENT\r\nUID:remote-event-3\r\n(.*\r\n)*?END:VEVENT\r\n", string.Empty));
            Synchronize(core, import);
            actions = torlaLin.GetActions().OrderBy(a => a.ScheduledFor).ToList();
            Assert.Equal(new[] { false, false, true, false, false, false, false }, actions.Select(a => a.IsDeleted));
            Assert.Equal("Team lunch", actions[2].Title);
        }

        [Fact]
        public void OutlookContactsAndTasksTravelBothWays()
        {
            var outlook = new Outlook.Application();
            var outlookContact = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
            outlookContact.FirstName = "Olga";
            outlookContact.LastName = "Outlook";
            outlookContact.Email1Address = "olga@example.org";
            outlookContact.Save();
            var outlookTask = (Outlook.TaskItem)outlook.CreateItem(Outlook.OlItemType.olTaskItem);
            outlookTask.Subject = "call the bank";
            outlookTask.Save();
            var core = NewCore("store.wmdb");
            var torlaLin = new TorlaLin(core);
            torlaLin.AddUser("Lena", "Local", new[] { "lena@example.org" }, new ITag[0], null, null, null, null, null, null, null, ActionPriorityType.Normal, DateTime.Today);
            torlaLin.AddAction("buy milk", null, new ITag[0], null);
            var dentist = torlaLin.AddAction("dentist", null, new ITag[0], null);
            dentist.State = ActionStateType.Scheduled;
            dentist.ScheduledFor = DateTime.Today.AddDays(3);
            dentist.StartTime = new TimeSpan(9, 0, 0);
            dentist.Duration = 30;
            var synchronizer = core.AddSynchronizer(core.AddinManager.FindAddin("Outlook Synchronizer"));

            Synchronize(core, synchronizer);
            Assert.Equal(new[] { "Lena", "Olga" }, torlaLin.GetUsers().Select(u => u.Firstname).OrderBy(n => n));
            Assert.Equal(new[] { "buy milk", "call the bank", "dentist" }, torlaLin.GetActions().Select(a => a.Title).OrderBy(t => t));
            Assert.Equal(new[] { "Lena", "Olga" }, Items<Outlook._ContactItem>(outlook, Outlook.OlDefaultFolders.olFolderContacts).Select(c => c.FirstName).OrderBy(n => n));
            Assert.Equal(new[] { "buy milk", "call the bank" }, Items<Outlook._TaskItem>(outlook, Outlook.OlDefaultFolders.olFolderTasks).Select(t => t.Subject).OrderBy(t => t));
            Assert.Equal(DateTime.Today.AddDays(3).AddHours(9), Items<Outlook._AppointmentItem>(outlook, Outlook.OlDefaultFolders.olFolderCalendar).Single().Start);

            var changedContact = (Outlook._ContactItem)outlook.Session.GetItemFromID(outlookContact.EntryID);
            changedContact.MobileTelephoneNumber = "0170 2";
            changedContact.Save();
            torlaLin.GetActions().Single(a => a.Title == "call the bank").Title = "call the bank today";
            Synchronize(core, synchronizer);
            Assert.Equal("0170 2", torlaLin.GetUsers().Single(u => u.Firstname == "Olga").MobilePhone);
            Assert.Equal("call the bank today", ((Outlook._TaskItem)outlook.Session.GetItemFromID(outlookTask.EntryID)).Subject);
            Assert.Empty(torlaLin.GetTags());
            Assert.Equal(DateTime.Today.AddDays(3), torlaLin.GetActions().Single(a => a.Title == "dentist").ScheduledFor);

            // The program ends, saving the store and the settings, and starts again; Outlook
            // starts again too, with the folders its stand-in kept in its file.
            Synchronize(core, core.GetDefaultSynchronizer(), FavorDirectionType.OverwriteExternal);
            core.Dispose();
            ManagerCore.LoadSettings();
            typeof(Outlook.Application).GetField("session", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Outlook.NameSpace());
            cores.Add(new ManagerCore());
            var restarted = new TorlaLin(cores.Last());
            Synchronize(cores.Last(), cores.Last().GetDefaultSynchronizer(), FavorDirectionType.OverwriteLocal);
            Synchronize(cores.Last(), cores.Last().CustomSynchronizers.Single());
            Assert.Equal(new[] { "Lena", "Olga" }, restarted.GetUsers().Select(u => u.Firstname).OrderBy(n => n));
            Assert.Equal(new[] { "buy milk", "call the bank today", "dentist" }, restarted.GetActions().Where(a => !a.IsDeleted).Select(a => a.Title).OrderBy(t => t));
            Assert.Equal("call the bank today", ((Outlook._TaskItem)outlook.Session.GetItemFromID(outlookTask.EntryID)).Subject);
            Assert.Equal(2, Items<Outlook._TaskItem>(outlook, Outlook.OlDefaultFolders.olFolderTasks).Count());
        }

        private static IEnumerable<T> Items<T>(Outlook.Application outlook, Outlook.OlDefaultFolders folder)
        {
            return outlook.Session.GetDefaultFolder(folder).Items.OfType<T>();
        }

        /// <summary>
        /// A core whose default store is a file in its own folder (with its own References folder) in
        /// this test's folder, as a saved setting would make it, with the other saved synchronizers
        /// given.
        /// </summary>
        private ManagerCore NewCore(string storeName, params ConfiguredSyncSave[] others)
        {
            var storeFolder = Directory.CreateDirectory(Path.Combine(folder, Path.GetFileNameWithoutExtension(storeName))).FullName;
            ManagerCore.Settings.ConfiguredSyncs.Clear();
            ManagerCore.Settings.ConfiguredSyncs.Add(new ConfiguredSyncSave
            {
                Name = "File Synchronizer",
                Id = Guid.NewGuid(),
                Settings = new List<ConfiguredSyncSaveSetting> { new ConfiguredSyncSaveSetting { Name = "FileName", Value = Path.Combine(storeFolder, storeName) } }
            });
            ManagerCore.Settings.ConfiguredSyncs.AddRange(others);
            cores.Add(new ManagerCore());
            return cores.Last();
        }

        private static ConfiguredSynchronizer AddFtp(ManagerCore core, int port)
        {
            var synchronizer = core.AddSynchronizer(core.AddinManager.FindAddin("FTP Synchronizer"));
            var settings = (FtpSynchronizerSettings)synchronizer.Settings;
            settings.Url = "ftp://127.0.0.1:" + port + "/store.xml";
            settings.UserName = "obvevan";
            settings.FtpPassword = "secret";
            settings.PassivMode = true;
            return synchronizer;
        }

        private static void Synchronize(ManagerCore core, ConfiguredSynchronizer synchronizer, FavorDirectionType direction = FavorDirectionType.Normal)
        {
            core.Synchronize(null, synchronizer, direction, (s, conflicts) => true, null, new Progress());
            Assert.Empty(core.Messages.Where(m => m.Type == LogMessageType.Error).Select(m => m.Message));
        }

        private class Progress : IProgressWindow
        {
            public void Start(string synchronizerName)
            {
            }

            public void Stop()
            {
            }

            public void ShowError(string errorKey)
            {
            }

            public void ReportSectionCount(int maxSectionsNewValue)
            {
            }

            public void ReportProgressSection(string titleKey, int maxProgress)
            {
            }

            public void ReportProgress(int progres)
            {
            }

            public void ReportUserInput()
            {
            }
        }

        /// <summary>
        /// Debian's pyftpdlib on 127.0.0.1 on a free port, serving the given folder to one user.
        /// </summary>
        private sealed class FtpServer : IDisposable
        {
            private readonly Process process;

            public FtpServer(string root)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + Port + " -w -u obvevan -P secret -d \"" + root + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                });
                process.OutputDataReceived += (sender, e) => { };
                process.ErrorDataReceived += (sender, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                for (var i = 0; ; i++)
                {
                    try
                    {
                        using (new TcpClient("127.0.0.1", Port))
                            return;
                    }
                    catch (SocketException)
                    {
                        if (i == 100 || process.HasExited)
                            throw;
                        Thread.Sleep(100);
                    }
                }
            }

            public int Port { get; private set; }

            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
            }
        }
    }
}
