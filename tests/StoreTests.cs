using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;
using Xunit;
using Tag = Obvevan.Core.Poco.Tag;

namespace Obvevan.Tests
{
    /// <summary>
    /// The store and its synchronization, run through CommunicatorBase as the client runs it:
    /// unlock, lock, sync, change password, reference data and the saved synchronizers.
    /// </summary>
    public class StoreTests
    {
        private readonly string folder = Path.Combine(TestEnvironment.Home, Guid.NewGuid().ToString());

        public StoreTests()
        {
            Directory.CreateDirectory(folder);
        }

        [Fact]
        public void AnEncryptedStoreKeepsItsItemsAndAsksAgainForAWrongPassword()
        {
            var file = UseStore("store.wmdb", true);
            var communicator = Unlock();
            var project = communicator.TorlaLin.AddProject("garden", new ITag[0], new RgbColor(), null);
            communicator.TorlaLin.AddAction("dig", null, new ITag[] { new Tag { Title = "outside" } }, null).Project = project;
            communicator.TorlaLin.AddAction("plant", null, new ITag[0], null);
            communicator.TorlaLin.AddUser("Ann", "Lee", new[] { "ann@example.org" }, new ITag[0], null, null, null, null, null, null, null, ActionPriorityType.Normal, DateTime.Today);
            communicator.Core.GetDefaultSynchronizer().Password = Secure("secret");
            communicator.Dispose();

            Assert.DoesNotContain("garden", File.ReadAllText(file));
            var reopened = Unlock("wrong", "secret");
            Assert.Equal(2, reopened.Asked);
            Assert.Equal(new[] { "dig", "plant" }, reopened.TorlaLin.GetActions().Select(a => a.Title).OrderBy(t => t));
            var dig = reopened.TorlaLin.GetActions().Single(a => a.Title == "dig");
            Assert.Same(reopened.TorlaLin.GetProjects().Single(), dig.Project);
            Assert.Equal("outside", dig.Tags.Single().Title);
            Assert.Equal("ann@example.org", reopened.TorlaLin.GetUsers().Single().EMails.Single());
            reopened.Dispose();
        }

        [Fact]
        public void NormalSyncJoinsBothSidesAndAsksOnlyForFieldsChangedOnBoth()
        {
            UseStore("local.wmdb", false);
            var communicator = Unlock();
            var one = communicator.TorlaLin.AddAction("one", null, new ITag[0], null);
            var two = communicator.TorlaLin.AddAction("two", null, new ITag[0], null);
            var other = AddFileSynchronizer(communicator, "other.wmdb");
            communicator.Sync(other);

            var external = OpenStore(other);
            var externalItems = external.ReadItems(new IItemBase[0], true).OfType<IAction>().ToList();
            externalItems.Single(a => a.Title == "one").Notes = "changed outside";
            externalItems.Single(a => a.Title == "two").Title = "two outside";
            external.AddItem(new Obvevan.Core.Poco.Action { Id = Guid.NewGuid(), Title = "three" });
            external.StopSynchronisation(false);
            two.Title = "two inside";
            communicator.TorlaLin.AddAction("four", null, new ITag[0], null);
            var asked = new List<string>();
            communicator.OnConfigure = conflicts =>
            {
                foreach (var conflict in conflicts.Where(c => c.Direction == SynchronisationDirection.Unknown))
                {
                    asked.Add(((IAction)conflict.LocalItem).Title);
                    conflict.Direction = SynchronisationDirection.UpdateExternal;
                }
                return true;
            };
            communicator.Sync(other);

            Assert.Equal(new[] { "two inside" }, asked);
            Assert.Equal("changed outside", communicator.TorlaLin.GetActions().Single(a => a.Title == "one").Notes);
            var titles = new[] { "four", "one", "three", "two inside" };
            Assert.Equal(titles, communicator.TorlaLin.GetActions().Select(a => a.Title).OrderBy(t => t));
            Assert.Equal(titles, ReadTitles(other));
            communicator.Dispose();
        }

        [Fact]
        public void OverwriteLocalAndOverwriteExternalMakeOneSideEqualTheOther()
        {
            UseStore("local.wmdb", false);
            var communicator = Unlock();
            communicator.TorlaLin.AddAction("local", null, new ITag[0], null);
            var other = AddFileSynchronizer(communicator, "other.wmdb");
            var external = OpenStore(other);
            external.AddItem(new Obvevan.Core.Poco.Action { Id = Guid.NewGuid(), Title = "external" });
            external.StopSynchronisation(false);

            communicator.ExecuteSynchronisation(false, other, FavorDirectionType.OverwriteExternal, null, null);
            Assert.Equal(new[] { "local" }, ReadTitles(other));

            communicator.TorlaLin.AddAction("added later", null, new ITag[0], null);
            communicator.ExecuteSynchronisation(false, other, FavorDirectionType.OverwriteLocal, null, null);
            Assert.Equal(new[] { "local" }, communicator.TorlaLin.GetActions().Select(a => a.Title));
            communicator.Dispose();
        }

        [Fact]
        public void AChangedPasswordOpensTheStoreAndTheOldOneNoLonger()
        {
            UseStore("store.wmdb", true);
            var communicator = Unlock("old", "new");
            communicator.TorlaLin.AddAction("secret plan", null, new ITag[0], null);
            communicator.ChangePassword(communicator.Core.GetDefaultSynchronizer());
            communicator.ChangePassword(communicator.Core.GetDefaultSynchronizer());
            communicator.Dispose();

            var reopened = Unlock("old", "new");
            Assert.Equal(2, reopened.Asked);
            Assert.Equal("secret plan", reopened.TorlaLin.GetActions().Single().Title);
            reopened.Dispose();
        }

        /// <summary>
        /// A save that fails, here as the store's path is a folder, keeps the changes for the save
        /// on lock; removing the last contact then leaves an empty store.
        /// </summary>
        [Fact]
        public void AFailedSaveKeepsTheChangesAndAnEmptiedStoreIsWritten()
        {
            var file = UseStore("store.wmdb", false);
            var communicator = Unlock();
            communicator.TorlaLin.AddUser("Ann", "Lee", new string[0], new ITag[0], null, null, null, null, null, null, null, ActionPriorityType.Normal, DateTime.Today);
            File.Delete(file);
            Directory.CreateDirectory(file);
            communicator.SaveToFile(false);
            Assert.NotEmpty(communicator.Errors);
            Assert.True(communicator.Core.HasChanges);
            Directory.Delete(file);
            communicator.Dispose();

            var reopened = Unlock();
            reopened.TorlaLin.RemoveUser(reopened.TorlaLin.GetUsers().Single());
            reopened.Dispose();
            var emptied = Unlock();
            Assert.Empty(emptied.Core.Items);
            emptied.Dispose();
        }

        /// <summary>
        /// Ticking encryption on the security page sets EnableEncryption and asks for the new
        /// password through ChangePassword; the password window is cancelled here.
        /// </summary>
        [Fact]
        public void CancellingThePasswordWindowLeavesTheStoreAsItWas()
        {
            var plain = UseStore("plain.wmdb", false);
            var communicator = Unlock();
            communicator.TorlaLin.AddAction("plain plan", null, new ITag[0], null);
            communicator.Core.GetDefaultSynchronizer().Settings.EnableEncryption = true;
            communicator.ChangePassword(communicator.Core.GetDefaultSynchronizer());
            communicator.Dispose();
            Assert.Contains("plain plan", File.ReadAllText(plain));
            var reopened = Unlock();
            Assert.Equal(0, reopened.Asked);
            reopened.Dispose();

            UseStore("secret.wmdb", true);
            communicator = Unlock();
            communicator.TorlaLin.AddAction("secret plan", null, new ITag[0], null);
            communicator.Core.GetDefaultSynchronizer().Password = Secure("secret");
            communicator.ChangePassword(communicator.Core.GetDefaultSynchronizer());
            communicator.Dispose();
            reopened = Unlock("secret");
            Assert.Equal(1, reopened.Asked);
            Assert.Equal("secret plan", reopened.TorlaLin.GetActions().Single().Title);
            reopened.Dispose();
        }

        [Fact]
        public void ReferenceDataIsStoredLoadedBackAndRemoved()
        {
            var file = UseStore("store.wmdb", false);
            var communicator = Unlock();
            var reference = new Reference { Type = ReferenceType.Copy, Source = ReferenceSource.File, Title = "plan.txt" };
            communicator.TorlaLin.AddAction("read", null, new ITag[0], new IReference[] { reference });
            var data = new byte[] { 1, 2, 3, 250 };
            communicator.Core.SetReferenceData(reference, data);
            communicator.Dispose();

            var reopened = Unlock();
            var loaded = reopened.TorlaLin.GetActions().Single().References.Single();
            Assert.Equal(data, reopened.Core.GetReferenceData(loaded).Data);
            var referenceFolder = Path.Combine(Path.GetDirectoryName(file), "References");
            Assert.Single(Directory.GetFiles(referenceFolder));
            reopened.Core.RemoveReferenceData(loaded);
            Assert.Empty(Directory.GetFiles(referenceFolder));
            reopened.Dispose();
        }

        /// <summary>
        /// A synchronizer's password is saved protected for the user: the settings file holds it
        /// neither plain nor Base64-encoded, and it comes back after the restart.
        /// </summary>
        [Fact]
        public void ConfiguredSynchronizersAreThereAgainAfterARestartAlsoWithoutTheirAddin()
        {
            UseStore("store.wmdb", false);
            var unavailable = new ConfiguredSyncSave { Name = "Unavailable Synchronizer", Id = Guid.NewGuid() };
            unavailable.Settings.Add(new ConfiguredSyncSaveSetting { Name = "Id", Value = unavailable.Id.ToString() });
            ManagerCore.Settings.ConfiguredSyncs.Add(unavailable);
            var communicator = Unlock();
            var added = AddFileSynchronizer(communicator, "other.wmdb");
            added.Settings.Name = "backup";
            added.Settings.Password = "grüne Wiese ł";
            communicator.Dispose();

            var saved = File.ReadAllText(PathEx.GetSettingsFile());
            Assert.DoesNotContain("grüne Wiese ł", saved);
            Assert.DoesNotContain(Convert.ToBase64String(Encoding.UTF8.GetBytes("grüne Wiese ł")), saved);
            Assert.DoesNotContain(Convert.ToBase64String(Encoding.Default.GetBytes("grüne Wiese ł")), saved);
            ManagerCore.LoadSettings();
            var restarted = Unlock();
            Assert.Equal(new[] { unavailable.Id, added.Id }, restarted.Core.CustomSynchronizers.Select(s => s.Id));
            var restored = restarted.Core.CustomSynchronizers.Last();
            Assert.Equal("backup", restored.Settings.Name);
            Assert.Equal("grüne Wiese ł", restored.Settings.Password);
            Assert.Equal(((FileSynchronizerSettings)added.Settings).FileName, ((FileSynchronizerSettings)restored.Settings).FileName);
            restarted.Dispose();
        }

        /// <summary>
        /// Makes the file in this test's folder the default store, as a saved setting would.
        /// </summary>
        internal string UseStore(string name, bool encrypted)
        {
            var file = Path.Combine(folder, name);
            ManagerCore.Settings.ConfiguredSyncs.Clear();
            ManagerCore.Settings.ConfiguredSyncs.Add(new ConfiguredSyncSave
            {
                Name = "File Synchronizer",
                Id = Guid.NewGuid(),
                Settings = new List<ConfiguredSyncSaveSetting>
                {
                    new ConfiguredSyncSaveSetting { Name = "FileName", Value = file },
                    new ConfiguredSyncSaveSetting { Name = "EnableEncryption", Value = encrypted.ToString() }
                }
            });
            return file;
        }

        internal ConfiguredSynchronizer AddFileSynchronizer(TestCommunicator communicator, string name)
        {
            var synchronizer = communicator.Core.AddSynchronizer(communicator.Core.AddinManager.FindAddin("File Synchronizer"));
            ((FileSynchronizerSettings)synchronizer.Settings).FileName = Path.Combine(folder, name);
            return synchronizer;
        }

        private static ISynchronizer OpenStore(ConfiguredSynchronizer synchronizer)
        {
            var store = synchronizer.Synchronizer.CreateAddin();
            store.Configure(synchronizer.Settings, null);
            store.StartSynchronisation(true, null);
            return store;
        }

        private static IEnumerable<string> ReadTitles(ConfiguredSynchronizer synchronizer)
        {
            var store = OpenStore(synchronizer);
            var titles = store.ReadItems(new IItemBase[0], true).OfType<IAction>().Select(a => a.Title).OrderBy(t => t).ToList();
            store.StopSynchronisation(true);
            return titles;
        }

        internal static TestCommunicator Unlock(params string[] passwords)
        {
            var communicator = new TestCommunicator(new Queue<string>(passwords));
            communicator.Unlock();
            Assert.False(communicator.IsLocked, string.Join(Environment.NewLine, communicator.Errors));
            return communicator;
        }

        private static SecureString Secure(string text)
        {
            var result = new SecureString();
            foreach (var c in text)
                result.AppendChar(c);
            return result;
        }

        /// <summary>
        /// The client's communicator without its windows: calls run inline, the password prompt
        /// answers from a queue, and the progress window waits until the background run stops.
        /// </summary>
        internal class TestCommunicator : CommunicatorBase, IProgressWindow
        {
            private readonly ManualResetEvent stopped = new ManualResetEvent(false);

            private readonly int[] asked;

            public TestCommunicator(Queue<string> passwords) : this(new int[1], passwords)
            {
            }

            private TestCommunicator(int[] asked, Queue<string> passwords)
                : base(name => { asked[0]++; return passwords.Count > 0 ? Secure(passwords.Dequeue()) : null; })
            {
                this.asked = asked;
                Errors = new List<string>();
                OnConfigure = conflicts => true;
            }

            public int Asked
            {
                get { return asked[0]; }
            }

            public List<string> Errors { get; private set; }

            public Func<IEnumerable<SynchronisationConflict>, bool> OnConfigure { get; set; }

            protected override IObservableListEx<ITag> CreateTagList()
            {
                return new ObservableCollectionEx<ITag>();
            }

            protected override void ManagerCoreReportWarning(string warningTranslationKey)
            {
            }

            protected override object Invoke(Delegate method, object[] objects)
            {
                return method.DynamicInvoke(objects);
            }

            protected override void BeginInvoke(Delegate method, object[] objects)
            {
                method.DynamicInvoke(objects);
            }

            protected override bool AskUserToContinue(string text)
            {
                return true;
            }

            protected override bool Configure(ISynchronizer synchronizer, IEnumerable<SynchronisationConflict> conflicts)
            {
                return OnConfigure(conflicts);
            }

            protected override void UpdateCheckFinished(bool reportIfUpToDate)
            {
            }

            protected override bool IsTrusted(string filename)
            {
                return false;
            }

            protected override IProgressWindow CreateProgressWindow()
            {
                stopped.Reset();
                return this;
            }

            public void Start(string synchronizerName)
            {
                stopped.WaitOne(TimeSpan.FromMinutes(2));
            }

            public void Stop()
            {
                stopped.Set();
            }

            public void ShowError(string errorKey)
            {
                Errors.Add(errorKey);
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
    }
}
