/*
 * Declares a user or contact record: identity, names, phones and e-mails, an image reference, a
 * contact group, priority, type, and contact tracking through last contact, a required flag and a
 * read-only rating.
 */
using System;
using System.Collections.Generic;

namespace Obvevan.Addins.Sdk {
  /// <summary>
  /// Represents user and its properties.
  /// </summary>
  public interface IUser : ITaggedItem {
    Guid? Id { get; set; }
    String Company { get; set; }
    String Firstname { get; set; }
    String Lastname { get; set; }
    /// <summary>
    /// Has no setter, so addresses are edited through the returned list rather than by assigning a
    /// new one.
    /// </summary>
    IList<String> EMails { get; }
    String PrivatePhone { get; set; }
    String PrivateFax { get; set; }
    String MobilePhone { get; set; }
    String BusinessPhone { get; set; }
    String BusinessFax { get; set; }
    IReference ImageRaw { get; set; }
    String Fullname { get; }
    IUserContactGroup ContactGroup { get; set; }
    ActionPriorityType Priority { get; set; }
    UserType Type { get; set; }
    DateTime LastContact { get; set; }
    Boolean ContactRequired { get; set; }
    String Notes { get; set; }
    Double ContactRating { get; }
    void SaveMerge(IUser from);
  }
}
