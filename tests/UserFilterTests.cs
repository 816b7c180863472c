using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Modes.Users.Filters;
using Obvevan.Core;
using Xunit;

namespace Obvevan.Tests
{
    /// <summary>
    /// The contact filters' rules, used as the client uses them: a contact is moved by the ribbon's
    /// Assign or a drop on the filter tree (after AssignmentPossible), and the list is what
    /// CommunicatorBase.GetFilteredUsers asks TorlaLin for.
    /// </summary>
    public class UserFilterTests : CoreTest
    {
        [Theory]
        [InlineData(typeof(PrivateFilter), UserType.Private)]
        [InlineData(typeof(BusinessFilter), UserType.Business)]
        [InlineData(typeof(OtherFilter), UserType.Other)]
        public void AssigningToATypeListMakesTheContactThatType(Type filterType, UserType type)
        {
            var filter = (UserFilter)Activator.CreateInstance(filterType, true);
            var moved = AddContact("Ann", type == UserType.Other ? UserType.Private : UserType.Other);
            AddContact("Bob", type == UserType.Other ? UserType.Business : UserType.Other);

            Assert.True(filter.AssignmentPossible(moved));
            Assert.False(filter.AssignmentPossible(torlaLin.AddAction("call", null, new ITag[0], null)));
            filter.Assign(moved);

            Assert.Equal(type, moved.Type);
            Assert.Equal(new[] { "Ann" }, Listed(filter));
        }

        [Fact]
        public void AContactBothPrivateAndBusinessIsInBothListsAndAllListsEveryContact()
        {
            AddContact("Ann", UserType.PrivateAndBusiness);
            AddContact("Bob", UserType.Other);
            torlaLin.AddAction("call", null, new ITag[0], null);

            Assert.Equal(new[] { "Ann" }, Listed(new PrivateFilter()));
            Assert.Equal(new[] { "Ann" }, Listed(new BusinessFilter()));
            Assert.Equal(new[] { "Bob" }, Listed(new OtherFilter()));
            Assert.Equal(new[] { "Ann", "Bob" }, Listed(new AllFilter()));
            Assert.False(new AllFilter().AssignmentPossible(torlaLin.GetUsers().First()));
        }

        [Fact]
        public void AGroupListsItsMembersAndNoGroupTheOthers()
        {
            torlaLin.AddUserContactGroup("friends", 7);
            torlaLin.AddUserContactGroup("clients", 30);
            var friends = new UserContactGroupFilter(torlaLin.GetUserContactGroups().Single(g => g.Title == "friends"));
            var clients = new UserContactGroupFilter(torlaLin.GetUserContactGroups().Single(g => g.Title == "clients"));
            friends.Assign(AddContact("Ann", UserType.Other));
            AddContact("Bob", UserType.Other);

            Assert.Equal(new[] { "Ann" }, Listed(friends));
            Assert.Empty(Listed(clients));
            Assert.Equal(new[] { "Bob" }, Listed(new UserContactGroupFilter(null)));
            Assert.NotEqual(friends.Id, clients.Id);
        }

        [Fact]
        public void TextNarrowsByNameOrCompanyAndContactsToCallComeFirst()
        {
            AddContact("Ann", UserType.Other);
            AddContact("Bob", UserType.Other).Company = "Annex Ltd";
            AddContact("Cid", UserType.Other);
            torlaLin.GetUsers().Single(c => c.Firstname == "Bob").ContactRequired = true;

            Assert.Equal(new[] { "Bob", "Ann" }, Listed(new AllFilter(), "ann"));
        }

        private IContact AddContact(string firstname, UserType type)
        {
            var contact = torlaLin.AddUser(firstname, "Lee", new string[0], new ITag[0], null, null, null, null, null, null, null, ActionPriorityType.Normal, DateTime.Today);
            contact.Type = type;
            return contact;
        }

        private List<string> Listed(ViewFilter filter, string text = "")
        {
            return torlaLin.GetFilteredItems(filter.Filter, text, filter.CurrentSorter).Cast<IContact>().Select(c => c.Firstname).ToList();
        }
    }
}
