/*
 * Declares the contact contract, with a UserType saying whether a contact is private, business,
 * both or other. A contact carries tags, phone and fax numbers, e-mail addresses, a group, a
 * priority and notes. Fullname and ContactRating are read-only, so the implementer derives them.
 */
using System;
using System.Collections.Generic;

namespace Obvevan.Addins.Sdk
{
    public enum UserType
    {
       Other,
       Private,
       Business,
       PrivateAndBusiness
    }
    public interface IContact : ITaggedItem
    {
        Guid? Id { get; set; }
        string Company { get; set; }
        string Firstname { get; set; }
        string Lastname { get; set; }
        IList<string> EMails { get; }
        string PrivatePhone { get; set; }
        string PrivateFax { get; set; }
        string MobilePhone { get; set; }
        string BusinessPhone { get; set; }
        string BusinessFax { get; set; }
        IReference ImageRaw { get; set; }
        string Fullname { get; }
        IContactGroup ContactGroup { get; set; }
        ActionPriorityType Priority { get; set; }
        UserType Type { get; set; }
        DateTime LastContact { get; set; }
        bool ContactRequired { get; set; }
        string Notes { get; set; }
        double ContactRating { get; }
        void SaveMerge(IContact from);
    }
}
