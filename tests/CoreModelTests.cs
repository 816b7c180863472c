using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Xunit;

namespace Obvevan.Tests
{
    /// <summary>
    /// The item model through ManagerCore and TorlaLin, built the way CommunicatorBase.Unlock
    /// builds them (without loading the store).
    /// </summary>
    public class CoreModelTests : CoreTest
    {
        [Fact]
        public void NewTagsOfAnActionAreCreatedOnceAndShared()
        {
            var first = torlaLin.AddAction("first", null, new ITag[] { new Tag { Title = "work" }, new Tag { Title = "home" } }, null);
            var second = torlaLin.AddAction("second", null, new ITag[] { new Tag { Title = "work" } }, null);

            var tags = core.Items.OfType<ITag>().ToList();
            Assert.Equal(new[] { "home", "work" }, tags.Select(t => t.Title).OrderBy(t => t));
            Assert.Same(torlaLin.GetTag("work"), first.Tags[0]);
            Assert.Same(first.Tags[0], second.Tags[0]);
            Assert.All(tags, t => Assert.True(t.ValidEntry));
        }

        [Fact]
        public void ChangingAFieldMarksChangesAndReachesTorlaLin()
        {
            var action = torlaLin.AddAction("title", null, new ITag[0], null);
            core.HasChanges = false;
            var changes = new List<string>();
            torlaLin.ActionChanged += (item, fieldname) => changes.Add(item.Title + ":" + fieldname);

            action.Title = "new title";

            Assert.True(core.HasChanges);
            Assert.Equal(new[] { "new title:Title" }, changes);
        }

        [Fact]
        public void RemovingATagDropsItFromTheOtherTagsParentsAndFromTheTemplates()
        {
            torlaLin.AddTag("parent", new List<ITag>(), new RgbColor());
            var parent = torlaLin.GetTag("parent");
            torlaLin.AddTag("child", new List<ITag> { parent }, new RgbColor());
            var child = torlaLin.GetTag("child");
            var template = torlaLin.AddActionTemplate("reminder", null, new[] { parent }, 0, null, 1, null, 0, TemplatePeriodCreationType.UseCreationPoint, TemplatePeriodType.Day, DateTime.Today, TemplateType.Template, false);
            var deleted = new List<ITag>();
            torlaLin.TagDeleted += deleted.Add;

            torlaLin.RemoveTag(parent);

            Assert.DoesNotContain(parent, core.Items);
            Assert.Empty(child.Tags);
            Assert.Empty(template.Tags);
            Assert.Equal(new[] { parent }, deleted);
        }

        [Fact]
        public void RemovingAProjectOrphansItsSubprojects()
        {
            var parent = torlaLin.AddProject("parent", new ITag[0], new RgbColor(), null);
            var child = torlaLin.AddProject("child", new ITag[0], new RgbColor(), parent);

            torlaLin.RemoveProject(parent);

            Assert.Null(child.Parent);
        }

        [Fact]
        public void RemovingAContactGroupLeavesItsContactsWithoutGroup()
        {
            torlaLin.AddUserContactGroup("friends", 7);
            var group = torlaLin.GetUserContactGroups().Single();
            var contact = torlaLin.AddUser("Ann", null, new string[0], new ITag[0], null, null, null, null, null, null, null, ActionPriorityType.Low, DateTime.Today);
            contact.ContactGroup = group;

            torlaLin.RemoveContactGroup(group);

            Assert.Null(contact.ContactGroup);
        }

        [Fact]
        public void ReferencesWithEqualFieldsAreOneEntryInAHashSet()
        {
            var date = DateTime.Today;
            var references = new HashSet<Reference>
            {
                new Reference { Type = ReferenceType.Link, Source = ReferenceSource.Website, Title = "site", Location = "http://example.org", Date = date },
                new Reference { Type = ReferenceType.Link, Source = ReferenceSource.Website, Title = "site", Location = "http://example.org", Date = date }
            };

            Assert.Single(references);
        }

        [Fact]
        public void UndoAndRedoAFieldChange()
        {
            var action = torlaLin.AddAction("old", null, new ITag[0], null);
            action.Title = "new";

            core.Undo();
            Assert.Equal("old", action.Title);
            Assert.True(core.IsRedoPossible);

            core.Redo();
            Assert.Equal("new", action.Title);
            Assert.False(core.IsRedoPossible);
        }

        [Fact]
        public void SettingsRoundTripThroughTheSettingsFile()
        {
            ManagerCore.Settings.LockOnIdleTime = 7;
            ManagerCore.Settings.GlobalHotkey = Hotkey.F5;
            ManagerCore.Settings.ClearHeadEntries.Add(new Node<string> { Value = "a", ChildNodes = new List<Node<string>> { new Node<string> { Value = "b" } } });
            ManagerCore.SaveSettings();

            ManagerCore.LoadSettings();

            Assert.StartsWith(TestEnvironment.Home, PathEx.GetSettingsFile());
            Assert.Equal(7, ManagerCore.Settings.LockOnIdleTime);
            Assert.Equal(Hotkey.F5, ManagerCore.Settings.GlobalHotkey);
            Assert.Equal("b", ManagerCore.Settings.ClearHeadEntries.Last().ChildNodes.Single().Value);
        }
    }
}
