using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;
using Xunit;

namespace Obvevan.Tests
{
    /// <summary>
    /// The rules run around every sync (recurring templates, contact ratings), the saved view
    /// filters, the update check and the log.
    /// </summary>
    public class RulesTests : CoreTest
    {
        [Fact]
        public void AWeeklyTemplateCreatesTheNextTwoMondaysOnceAndNothingAfterItsEndDate()
        {
            var monday = DateTime.Today.AddDays((8 - (int)DateTime.Today.DayOfWeek) % 7);
            var weekly = AddTemplate(TemplatePeriodType.Week, TemplatePeriodCreationType.Monday, TemplateType.RecuringRegular, null);
            var ending = AddTemplate(TemplatePeriodType.Week, TemplatePeriodCreationType.Monday, TemplateType.RecuringRegular, monday);
            Sync();
            Sync();

            Assert.Equal(new[] { monday, monday.AddDays(7) }, DatesOf(weekly));
            Assert.Equal(new[] { monday }, DatesOf(ending));
        }

        [Fact]
        public void AMonthlyTemplateCreatesItsActionsOnTheLastFriday()
        {
            var monthly = AddTemplate(TemplatePeriodType.Month, TemplatePeriodCreationType.Last | TemplatePeriodCreationType.Friday, TemplateType.RecuringRegular, null);
            Sync();

            var lastFridays = Enumerable.Range(0, (DateTime.Today.AddMonths(2) - DateTime.Today).Days).Select(days => DateTime.Today.AddDays(days))
                .Where(day => day.DayOfWeek == DayOfWeek.Friday && day.AddDays(7).Month != day.Month);
            Assert.Equal(lastFridays, DatesOf(monthly));
        }

        [Fact]
        public void ASubsequentTemplateCreatesTheNextActionOnlyWhenThePreviousIsDone()
        {
            var subsequent = AddTemplate(TemplatePeriodType.Day, TemplatePeriodCreationType.UseCreationPoint, TemplateType.RecuringSubsequent, null);
            subsequent.Period = 3;
            Sync();
            Sync();
            Assert.Equal(new[] { DateTime.Today }, DatesOf(subsequent));

            torlaLin.GetActions().Single().Done = true;
            Sync();
            Assert.Equal(new[] { DateTime.Today, DateTime.Today.AddDays(3) }, DatesOf(subsequent));
        }

        [Fact]
        public void AContactPastTheDaysPerContactOfItsGroupNeedsContact()
        {
            var overdue = AddContact("overdue", 10);
            var recent = AddContact("recent", 1);
            Sync();

            Assert.True(overdue.ContactRequired);
            Assert.False(recent.ContactRequired);
        }

        [Fact]
        public void TheSelectedFilterKeepsItsTagsAndSorterThroughTheSettingsFile()
        {
            // Cores left undisposed by other tests save the settings from the finalizer thread.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            new StoreTests().UseStore("filters.wmdb", false);
            var communicator = StoreTests.Unlock();
            communicator.TorlaLin.AddTag("work", new List<ITag>(), new RgbColor());
            communicator.TorlaLin.AddTag("home", new List<ITag>(), new RgbColor());
            communicator.SelectedActionFilter = new ReviewScheduledFilter { Communicator = communicator };
            communicator.SelectedTags = new[] { communicator.TorlaLin.GetTag("work") };
            communicator.SelectedActionFilter.CurrentSorter = communicator.SelectedActionFilter.AvailableSorters.OfType<ActionCalendarSorter>().Single();
            ManagerCore.SaveSettings();

            ManagerCore.LoadSettings();
            var reloaded = new ReviewScheduledFilter { Communicator = communicator };
            Assert.Equal(new[] { "work" }, reloaded.SelectedActionTags.Select(tag => tag.Title));
            Assert.IsType<ActionCalendarSorter>(reloaded.CurrentSorter);
            communicator.Dispose();
        }

        [Fact]
        public void TheUpdateCheckReportsANewerVersionButNotTheCurrentOne()
        {
            var port = FreePort();
            ManagerCore.Settings.UpdateUrl = "http://127.0.0.1:" + port + "/update";
            var current = new Updater(ManagerCore.Settings).GetCurrentVersion();
            var communicator = new UpdateCommunicator();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();

                Assert.True(CheckForUpdates(communicator, server, new Version(current.Major + 1, 0), () => communicator.CheckForUpdates(true)));
                Assert.False(CheckForUpdates(communicator, server, current, () => communicator.CheckForUpdates(true)));
            }
            communicator.Dispose();
        }

        /// <summary>
        /// The program's start runs CheckForUpdatesIfDue: manual and a week not yet past start no
        /// check, a week past starts one.
        /// </summary>
        [Fact]
        public void AtStartTheUpdateCheckRunsOnlyWhenItsFrequencyIsDue()
        {
            var port = FreePort();
            ManagerCore.Settings.UpdateUrl = "http://127.0.0.1:" + port + "/update";
            var communicator = new UpdateCommunicator();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                ManagerCore.Settings.UpdateFrequency = UpdateFrequencyType.Manual;
                communicator.CheckForUpdatesIfDue();
                ManagerCore.Settings.UpdateFrequency = UpdateFrequencyType.Weekly;
                ManagerCore.Settings.LastUpdateCheck = DateTime.Now.AddDays(-6);
                communicator.CheckForUpdatesIfDue();
                ManagerCore.Settings.LastUpdateCheck = DateTime.Now.AddDays(-8);

                Assert.False(CheckForUpdates(communicator, server, new Version(0, 1), communicator.CheckForUpdatesIfDue));
                Assert.False(server.BeginGetContext(null, null).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1)), "a check not due ran");
                Assert.True(ManagerCore.Settings.LastUpdateCheck > DateTime.Now.AddMinutes(-1));
            }
            communicator.Dispose();
        }

        [Fact]
        public void AnErrorDuringASyncEndsUpInTheLog()
        {
            var store = new StoreTests();
            store.UseStore("log.wmdb", false);
            var communicator = StoreTests.Unlock();
            var broken = store.AddFileSynchronizer(communicator, "broken.wmdb");
            broken.Settings.EnableEncryption = false;
            File.WriteAllText(((FileSynchronizerSettings)broken.Settings).FileName, "not a store");

            communicator.Sync(broken);

            Assert.Contains(communicator.Core.Messages, message => message.Type == LogMessageType.Error);
            communicator.Dispose();
        }

        /// <summary>
        /// Runs the recalculations as ManagerCore.Synchronize does around a sync.
        /// </summary>
        private void Sync()
        {
            torlaLin.BeforeSync();
            torlaLin.AfterSync();
        }

        /// <summary>
        /// Two periods in advance, created as do-ASAP so that the dates stay on the actions.
        /// </summary>
        private IActionTemplate AddTemplate(TemplatePeriodType periodType, TemplatePeriodCreationType creationType, TemplateType templateType, DateTime? endDate)
        {
            return torlaLin.AddActionTemplate("template", null, new ITag[0], 2, endDate, 1, null, 0, creationType, periodType, DateTime.Today, templateType, true);
        }

        private IEnumerable<DateTime> DatesOf(IActionTemplate template)
        {
            return torlaLin.GetActions().Where(action => action.Template == template).Select(action => action.ScheduledFor.Value).OrderBy(date => date).ToList();
        }

        private IContact AddContact(string name, int daysAgo)
        {
            torlaLin.AddUserContactGroup(name, 7);
            var contact = torlaLin.AddUser(name, null, new string[0], new ITag[0], null, null, null, null, null, null, null, ActionPriorityType.Low, DateTime.Today.AddDays(-daysAgo));
            contact.ContactGroup = torlaLin.GetUserContactGroups().Single(group => group.Title == name);
            return contact;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts a check, answers its request with the given latest version and returns whether
        /// the check reported a newer version.
        /// </summary>
        private static bool CheckForUpdates(UpdateCommunicator communicator, HttpListener server, Version latest, System.Action start)
        {
            start();
            var request = server.BeginGetContext(null, null);
            Assert.True(request.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(1)), "no update request");
            var context = server.EndGetContext(request);
            var answer = Encoding.UTF8.GetBytes("<rss><LatestVersion>" + latest + "</LatestVersion></rss>");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
            bool newer;
            Assert.True(communicator.Reports.TryTake(out newer, TimeSpan.FromMinutes(1)), "no report");
            return newer;
        }

        private class UpdateCommunicator : StoreTests.TestCommunicator
        {
            public UpdateCommunicator() : base(new Queue<string>())
            {
                Reports = new BlockingCollection<bool>();
            }

            public BlockingCollection<bool> Reports { get; private set; }

            protected override void UpdateCheckFinished(bool reportIfUpToDate)
            {
                Reports.Add(updater.IsNewVersionAvailable());
            }
        }
    }
}
