using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Xunit;
using Tag = Obvevan.Core.Poco.Tag;

namespace Obvevan.Tests
{
    /// <summary>
    /// The to-do filters' rules, used as the client uses them: an action is added through the add
    /// window's chosen filter or moved by the ribbon's Assign (after AssignmentPossible), and the
    /// list is what CommunicatorBase.GetFilteredActions asks TorlaLin for.
    /// </summary>
    public class TodoFilterTests : CoreTest
    {
        [Theory]
        [InlineData(typeof(DoNextFilter), ActionStateType.DoAsap)]
        [InlineData(typeof(ReviewSomedayFilter), ActionStateType.Someday)]
        public void AssigningToAStateListMovesTheActionThere(Type filterType, ActionStateType state)
        {
            var filter = (ActionFilter)Activator.CreateInstance(filterType, true);
            var moved = torlaLin.AddAction("moved", null, new ITag[0], null, new ReviewDeletedFilter());
            torlaLin.AddAction("other", null, new ITag[0], null);

            Assert.True(filter.AssignmentPossible(moved));
            filter.Assign(moved);

            Assert.Equal(state, moved.State);
            Assert.False(moved.IsDeleted);
            Assert.Equal(new[] { "moved" }, Listed(filter));
        }

        [Fact]
        public void ThoughtsListsNewOpenActionsAndShowsDoneOnesOnlyWhenAsked()
        {
            var filter = new ProcessThoughtsFilter();
            torlaLin.AddAction("new", null, new ITag[0], null);
            torlaLin.AddAction("done", null, new ITag[0], null).Done = true;
            torlaLin.AddAction("next", null, new ITag[0], null, new DoNextFilter());

            Assert.Equal(new[] { "new" }, Listed(filter));
            filter.AvailableFilterOptions.Single(o => o.IsUserConfigurable).IsEnabled = true;
            Assert.Equal(new[] { "new", "done" }, Listed(filter));
        }

        [Fact]
        public void DoTodayMarksTheActionAndKeepsItsList()
        {
            var filter = new DoTodayFilter();
            var action = torlaLin.AddAction("call", null, new ITag[0], null, new ReviewDelegatedFilter());
            torlaLin.AddAction("other", null, new ITag[0], null, new ReviewDelegatedFilter());

            filter.Assign(action);

            Assert.True(action.DoToday);
            Assert.Equal(ActionStateType.Delegated, action.State);
            Assert.Equal(new[] { "call" }, Listed(filter));
        }

        [Fact]
        public void DeletedListsDeletedActionsDoneOrNot()
        {
            var filter = new ReviewDeletedFilter();
            var done = torlaLin.AddAction("done", null, new ITag[0], null);
            done.Done = true;
            torlaLin.AddAction("open", null, new ITag[0], null);

            Assert.True(filter.AssignmentPossible(done));
            filter.Assign(done);

            Assert.Equal(new[] { "done" }, Listed(filter));
            Assert.False(new DoNextFilter().AssignmentPossible(done));
        }

        [Fact]
        public void AProjectListsOnlyItsOwnActions()
        {
            var garden = torlaLin.AddProject("garden", null, new RgbColor(), null);
            var house = torlaLin.AddProject("house", null, new RgbColor(), null);
            var filter = new ReviewProjectFilter(garden);
            var dig = torlaLin.AddAction("dig", null, new ITag[0], null, filter);
            torlaLin.AddAction("paint", null, new ITag[0], null, new ReviewProjectFilter(house));

            Assert.Same(garden, dig.Project);
            Assert.Equal(new[] { "dig" }, Listed(filter));
            Assert.NotEqual(filter.Id, new ReviewProjectFilter(house).Id);
        }

        [Fact]
        public void TextAndTagsNarrowTheList()
        {
            var filter = new DoNextFilter();
            torlaLin.AddAction("call Bob", null, new ITag[] { new Tag { Title = "work" } }, null, filter);
            torlaLin.AddAction("write", "call him later", new ITag[0], null, filter);
            torlaLin.AddAction("read", null, new ITag[] { new Tag { Title = "home" } }, null, filter);
            var work = torlaLin.GetTag("work");

            Assert.Equal(new[] { "call Bob", "write" }, Listed(filter, "CALL"));
            filter.SelectedActionTags = new[] { work };
            Assert.Equal(new[] { "call Bob" }, Listed(filter));
            filter.SelectedActionTags = new ITag[] { new InvertedTag(work) };
            Assert.Equal(new[] { "write", "read" }, Listed(filter));
            filter.SelectedActionTags = new ITag[] { new NoneTag() };
            Assert.Equal(new[] { "write" }, Listed(filter));
        }

        [Fact]
        public void ScheduledOffersTheCalendarWhichSortsByDateAndTime()
        {
            var filter = new ReviewScheduledFilter();
            var late = torlaLin.AddAction("late", null, new ITag[0], null, filter);
            late.ScheduledFor = DateTime.Today.AddDays(1);
            var early = torlaLin.AddAction("early", null, new ITag[0], null, filter);
            early.ScheduledFor = DateTime.Today.AddDays(1);
            early.StartTime = TimeSpan.FromHours(8);
            late.StartTime = TimeSpan.FromHours(9);
            torlaLin.AddAction("undated", null, new ITag[0], null, filter);

            Assert.IsType<ActionListSorter>(filter.CurrentSorter);
            filter.CurrentSorter = filter.AvailableSorters.OfType<ActionCalendarSorter>().Single();
            Assert.Equal(new[] { "early", "late", "undated" }, Listed(filter));
        }

        [Fact]
        public void AnActionAddedOrAssignedToScheduledHasADateToEnter()
        {
            var scheduled = new ReviewScheduledFilter();
            var added = torlaLin.AddAction("dentist", null, new ITag[0], null, scheduled);
            var moved = torlaLin.AddAction("car", null, new ITag[0], null, new DoNextFilter());

            Assert.False(moved.HasDueDate);
            scheduled.Assign(moved);

            Assert.True(added.HasDueDate);
            Assert.True(moved.HasDueDate);
        }

        [Fact]
        public void TemplatesAndTagsListOnlyTheirOwnItemsByTitleWhateverTheSearch()
        {
            var water = torlaLin.AddAction("water", null, new ITag[] { new Tag { Title = "work" } }, null, new DoNextFilter());
            torlaLin.AddTag("home", new List<ITag>(), new RgbColor());
            torlaLin.ConvertActionToTemplate(water);
            torlaLin.ConvertActionToTemplate(torlaLin.AddAction("feed", null, new ITag[0], null));

            Assert.Equal(new[] { "feed", "water" }, Listed(new TemplatesFilter(), "work"));
            Assert.Equal(new[] { "home", "work" }, Listed(new TagsFilter(), "feed"));
        }

        private List<string> Listed(ViewFilter filter, string text = "")
        {
            return torlaLin.GetFilteredItems(filter.Filter, text, filter.CurrentSorter).Select(item => item.ToString()).ToList();
        }
    }
}
