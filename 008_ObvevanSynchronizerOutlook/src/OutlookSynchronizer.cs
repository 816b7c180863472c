/*
 * Mirrors contacts, tasks and calendar appointments between the host's item model and the client's
 * default folders through Office interop. StartSynchronisation reads each enabled folder tree into
 * _Items, turning appointments into Scheduled actions and tasks into actions of other states.
 * ReadItems then adds cloned known tags and pairs each read item with a known one in
 * FinishDeserialization, copying over fields the client cannot store. AddItem, UpdateItem and
 * RemoveItem write back through the SaveAt overloads, finding client items by the EntryID kept in
 * each item's SynchronizerIDs under the settings object. Configure must run first, then
 * StartSynchronisation, since the other members use the settings, _Application and the lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;

using Obvevan.Addins.Sdk;

namespace Obvevan.Synchronizer.Outlook {
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Registers the class as an add-in whose settings type is OutlookSynchronizerSettings; it
    /// reports support for both sync directions and returns true for IgnoreMissingDeleted.
    /// </summary>
    [Addin("Outlook Synchronizer", typeof(OutlookSynchronizerSettings))]
    public class OutlookSynchronizer : ISynchronizer, IReferenceDataSynchronizer {
        /// <summary>
        /// Created anew in each StartSynchronisation and set to null in StopSynchronisation; every
        /// lookup by EntryID goes through its Session, so item calls made outside a run have no
        /// application to use.
        /// </summary>
        private Outlook.Application _Application;

        /// <summary>
        /// Rebuilt by each StartSynchronisation; holds every contact and action read from the
        /// client, plus the known tags added by ReadItems, and ReadItems returns this same list.
        /// </summary>
        private List<IItemBase> _Items;
        /// <summary>
        /// Photo bytes gathered by LoadContactPhoto during a run, each under a fresh Guid key;
        /// LoadReferenceData searches only this list.
        /// </summary>
        private List<ReferenceData> _ReferenceDatas;
        /// <summary>
        /// Set by Configure; it is both the key under which client EntryIDs are stored in
        /// SynchronizerIDs and the source of ItemsTypeToSync and HolidayTag.
        /// </summary>
        private OutlookSynchronizerSettings _OutlookSynchronizerSettings;

        /// <summary>
        /// Decided at the start of each run from ItemsTypeToSync; besides choosing the folders to
        /// read, CanProcessConflict uses them, and all three are false until StartSynchronisation
        /// has run.
        /// </summary>
        private bool _SynchronisationItemTypeContactEnabled;
        private bool _SynchronisationItemTypeTaskEnabled;
        private bool _SynchronisationItemTypeCalendarEnabled;

        public void DeleteReferenceData(IReference reference) {
        }

        /// <summary>
        /// Finds a photo by the reference's DataKey; returns null when no photo with that key was
        /// loaded in this run, and throws if called before StartSynchronisation has created the
        /// list.
        /// </summary>
        public ReferenceData LoadReferenceData(IReference reference) {
            return _ReferenceDatas.FirstOrDefault(o => o.Key == reference.DataKey);
        }

        public void SaveReferenceData(IReference reference, byte[] data) {
        }

        public SynchronizerDirectionType SupportedSyncDirection {
            get { return SynchronizerDirectionType.Both; }
        }

        public string RemoteTranslationKey {
            get { return "synchronizer.outlook"; }
        }

        public bool IgnoreMissingDeleted {
            get { return true; }
        }

        /// <summary>
        /// Only known items that are tags are added, each as a clone and only when _Items does not
        /// already contain it. Then every entry, tags included, goes through FinishDeserialization
        /// against the full known set; tags are neither contacts nor actions, so they pass through
        /// unchanged.
        /// </summary>
        public IEnumerable<IItemBase> ReadItems(IEnumerable<IItemBase> knownItems, bool buildValidSubEntries) {
            foreach (var knownItem in knownItems) {
                if (!(knownItem is ITag))
                    continue;

                if (_Items.Contains(knownItem))
                    continue;

                _Items.Add(knownItem.Clone());
            }

            foreach (var item in _Items)
                FinishDeserialization(item, knownItems);

            return _Items;
        }

        /// <summary>
        /// Creates a new client item, fills it through the matching SaveAt overload and saves it,
        /// then stores its EntryID under the settings so later updates and removals can find it. An
        /// item that is neither a contact nor an action is ignored.
        /// </summary>
        public void AddItem(IItemBase item) {
            var contact = item as IContact;
            if (contact != null) {
                var newItem = (Outlook.ContactItem)_Application.CreateItem(Outlook.OlItemType.olContactItem);
                SaveAt(newItem, contact);
                newItem.Save();
                // The EntryID is read after Save, when the new client item has been stored and has
                // its id.
                item.SynchronizerIDs.Add(_OutlookSynchronizerSettings, newItem.EntryID);
            }

            var action = item as IAction;
            if (action != null) {
                // Scheduled actions become appointments and every other state becomes a task, the
                // same split the read side uses, where appointments read back as Scheduled.
                if (action.State != ActionStateType.Scheduled) {
                    var newItem = (Outlook.TaskItem)_Application.CreateItem(Outlook.OlItemType.olTaskItem);
                    SaveAt(newItem, action);
                    newItem.Save();
                    item.SynchronizerIDs.Add(_OutlookSynchronizerSettings, newItem.EntryID);
                }
                else {
                    var newItem = (Outlook.AppointmentItem)_Application.CreateItem(Outlook.OlItemType.olAppointmentItem);
                    SaveAt(newItem, action);
                    newItem.Save();
                    item.SynchronizerIDs.Add(_OutlookSynchronizerSettings, newItem.EntryID);
                }
            }
        }

        /// <summary>
        /// Deletes the client item whose EntryID is stored on the item. Contacts are cast directly;
        /// an action may sit in the client as an appointment or a task, so both casts are tried and
        /// only the one that matches deletes.
        /// </summary>
        public void RemoveItem(IItemBase item) {
            var contact = item as IContact;
            if (contact != null) {
                var id = contact.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
                var foundItem = (Outlook.ContactItem)_Application.Session.GetItemFromID(id);
                foundItem.Delete();
            }

            var action = item as IAction;
            if (action != null) {
                var id = action.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
                var foundItem = _Application.Session.GetItemFromID(id);
                var foundEvent = foundItem as Outlook.AppointmentItem;
                var foundTask = foundItem as Outlook.TaskItem;

                if (foundEvent != null)
                    foundEvent.Delete();

                if (foundTask != null)
                    foundTask.Delete();
            }
        }

        /// <summary>
        /// For a pair of actions with a stored id, the client item's kind decides the path: an
        /// appointment is rewritten while the source stays Scheduled, a task while it stays
        /// non-Scheduled, and a change across that line deletes and re-creates the item, giving it
        /// a new EntryID. Without an id the destination is updated in memory. Contacts with an id
        /// are rewritten; any other pair is left alone.
        /// </summary>
        public void UpdateItem(IItemBase source, IItemBase destination) {
            var from = source as IAction;
            var to = destination as IAction;
            if (from != null && to != null) {
                var id = to.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
                if (id != null) {
                    var item = _Application.Session.GetItemFromID(id);

                    var foundEvent = item as Outlook._AppointmentItem;
                    if (foundEvent != null) {
                        if (from.State == ActionStateType.Scheduled) {
                            // Only an appointment dated today or later is deleted when the source
                            // is deleted; a past one is rewritten instead. For example,
                            // ScheduledFor yesterday with IsDeleted set goes to SaveAt, and a null
                            // ScheduledFor makes the comparison false and also goes to SaveAt.
                            if (from.ScheduledFor >= DateTime.Today && from.IsDeleted) {
                                foundEvent.Delete();
                            }
                            else {
                                SaveAt(foundEvent, from);
                                foundEvent.Close(Outlook.OlInspectorClose.olSave);
                            }
                        }
                        else {
                            // The old client item is removed by the id stored on the destination,
                            // and the replacement's new id is recorded on the source through
                            // AddItem.
                            RemoveItem(to);
                            AddItem(from);
                        }
                    }

                    // A client item is either an appointment or a task, so at most one of the two
                    // branches runs for it.
                    var foundTask = item as Outlook._TaskItem;
                    if (foundTask != null) {
                        if (from.State != ActionStateType.Scheduled) {
                            if (from.IsDeleted) {
                                foundTask.Delete();
                            }
                            else {
                                SaveAt(foundTask, from);
                                foundTask.Close(Outlook.OlInspectorClose.olSave);
                            }
                        }
                        else {
                            RemoveItem(to);
                            AddItem(from);
                        }
                    }
                }
                else {
                    // With no client id there is nothing to write to the client, so the source's
                    // fields are copied onto the destination object.
                    to.State = from.State;
                    to.Done = from.Done;
                    to.CreatedOn = from.CreatedOn;
                    to.Notes = from.Notes;
                    to.ScheduledFor = from.ScheduledFor;
                    to.Title = from.Title;

                    // Clearing first makes the destination's tags an exact copy, so tags removed
                    // from the source disappear from the destination as well.
                    to.Tags.Clear();

                    foreach (var tag in from.Tags) {
                        to.Tags.Add(tag);
                    }
                }

                // Returning here keeps an action pair from reaching the contact branch below.
                return;
            }

            var fromContact = source as IContact;
            var toContact = destination as IContact;
            if (fromContact != null && toContact != null) {
                var id = toContact.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
                if (id != null) {
                    // A contact pair with no stored id falls through and nothing is written.
                    var foundItem = (Outlook._ContactItem)_Application.Session.GetItemFromID(id);

                    SaveAt(foundItem, fromContact);
                    foundItem.Close(Outlook.OlInspectorClose.olSave);
                }
            }
        }

        /// <summary>
        /// Only stores the settings; the cast throws if a different settings type is passed in.
        /// </summary>
        public void Configure(SynchronizerSettings synchronizerSettings, Func<string, bool> continueHandler) {
            _OutlookSynchronizerSettings = (OutlookSynchronizerSettings)synchronizerSettings;
        }

        public void StartSynchronisation(bool readRequired, SecureString readPassword) {
            // Each flag tests one bit of ItemsTypeToSync; for example, Appointments combined with
            // Tasks enables calendar and tasks and leaves contacts off.
            _SynchronisationItemTypeCalendarEnabled = (_OutlookSynchronizerSettings.ItemsTypeToSync & OutlookSyncItemsType.Appointments) > 0;
            _SynchronisationItemTypeTaskEnabled = (_OutlookSynchronizerSettings.ItemsTypeToSync & OutlookSyncItemsType.Tasks) > 0;
            _SynchronisationItemTypeContactEnabled = (_OutlookSynchronizerSettings.ItemsTypeToSync & OutlookSyncItemsType.Contacts) > 0;

            // When none of the three bits is set, all three types are enabled, so an empty
            // selection syncs everything.
            if (!_SynchronisationItemTypeCalendarEnabled && !_SynchronisationItemTypeTaskEnabled && !_SynchronisationItemTypeContactEnabled)
                _SynchronisationItemTypeCalendarEnabled = _SynchronisationItemTypeTaskEnabled = _SynchronisationItemTypeContactEnabled = true;

            // Fresh lists each run, so items and photos read in an earlier run do not carry over.
            _Items = new List<IItemBase>();
            _ReferenceDatas = new List<ReferenceData>();

            _Application = new Outlook.Application();

            // Each default folder is read with all of its subfolders; the reads for disabled types
            // are skipped entirely.
            if (_SynchronisationItemTypeContactEnabled) {
                var folder = _Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                ProccessContactFolder(folder);
            }

            if (_SynchronisationItemTypeCalendarEnabled) {
                Outlook.MAPIFolder folder = _Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
                ProccessCalendarFolder(folder);
            }

            if (_SynchronisationItemTypeTaskEnabled) {
                Outlook.MAPIFolder folder = _Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderTasks);
                ProccessTaskFolder(folder);
            }
        }

        /// <summary>
        /// Only drops the application reference; _Items and _ReferenceDatas keep their contents
        /// until the next StartSynchronisation replaces them.
        /// </summary>
        public void StopSynchronisation(bool abort) {
            _Application = null;
        }

        /// <summary>
        /// Judges the local item, or the external one when there is no local item. Contacts count
        /// only when contact sync is on, tags always, and actions by state: Scheduled follows the
        /// calendar flag and every other state the task flag. Anything else returns false.
        /// </summary>
        public bool CanProcessConflict(ISynchronisationConflict conflict) {
            var item = conflict.LocalItem ?? conflict.ExternalItem;

            if (item is IContact && _SynchronisationItemTypeContactEnabled)
                return true;

            if (item is ITag)
                return true;

            var action = item as IAction;
            if (action != null) {
                if (action.State == ActionStateType.Scheduled)
                    return _SynchronisationItemTypeCalendarEnabled;

                return _SynchronisationItemTypeTaskEnabled;
            }

            return false;
        }

        /// <summary>
        /// Pairs one read item with a known item. Contacts match by stored id, or else by a shared
        /// e-mail address or equal full name, stopping at the first match; actions match only by
        /// id. A matched item takes the fields the client cannot hold from its pair; an unmatched
        /// item gets the handling at the end.
        /// </summary>
        private void FinishDeserialization(IItemBase item, IEnumerable<IItemBase> knownItems) {
            var contact = item as IContact;
            var action = item as IAction;

            // The id comes from whichever of contact or action is set; for tags it is null, and a
            // null id never matches because the known id must be non-null.
            var id = contact?.SynchronizerIDs.Get(_OutlookSynchronizerSettings) ?? action?.SynchronizerIDs.Get(_OutlookSynchronizerSettings);

            var matched = false;
            foreach (var knownItem in knownItems) {
                var otherContact = knownItem as IContact;
                if (contact != null && otherContact != null) {
                    var otherId = otherContact.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
                    if (otherId != null && otherId == id) {
                        matched = true;
                        contact.Id = otherContact.Id;
                    }
                    else if (contact.EMails.ContainsOne(otherContact.EMails) || contact.Fullname == otherContact.Fullname) {
                        matched = true;
                        contact.Id = otherContact.Id;
                        contact.SaveMerge(otherContact);
                    }

                    if (matched) {
                        // The known contact keeps the Outlook id also when it was matched by
                        // e-mail or name, so later changes on either side find their pair.
                        otherContact.AddMissingSynchronizerIDs(contact);
                        // These fields exist only on the host side, so they are copied from the
                        // known contact instead of being lost on every read.
                        contact.ContactGroup = otherContact.ContactGroup;
                        contact.Priority = otherContact.Priority;
                        contact.Type = otherContact.Type;
                        contact.LastContact = otherContact.LastContact;
                        contact.ContactRequired = otherContact.ContactRequired;

                        // The photo is reloaded when the client has one and the known contact has
                        // none or a different date; that date is the client's LastModificationTime
                        // set while reading. Otherwise the known reference is kept, so a known
                        // photo survives even when the client contact has none.
                        if (contact.ImageRaw != null && (otherContact.ImageRaw == null || contact.ImageRaw.Date != otherContact.ImageRaw.Date)) {
                            LoadContactPhoto(contact);
                        }
                        else {
                            contact.ImageRaw = otherContact.ImageRaw;
                        }

                        // Only three addresses fit in the client's Email1 to Email3 slots, so with
                        // more than three known addresses the known list is merged into the read
                        // one.
                        if (otherContact.EMails.Count > 3) {
                            contact.EMails.MergeTo(otherContact.EMails);
                        }

                        break;
                    }
                }

                // Actions are paired only through the stored client id, never by title or date.
                var otherAction = knownItem as IAction;
                if (action != null && otherAction != null) {
                    var otherId = otherAction.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
                    if (otherId != null && otherId == id) {
                        matched = true;
                        action.Id = otherAction.Id;
                        // Today flag, sort order, project and template data exist only on the host
                        // side and are copied from the known action.
                        action.DoToday = otherAction.DoToday;
                        action.CustomSortId = otherAction.CustomSortId;
                        action.Project = otherAction.Project;
                        action.Template = otherAction.Template;
                        action.TemplateCreationId = otherAction.TemplateCreationId;

                        // The read action gains the ids of other synchronizers held by the known
                        // action, so no other pairing is lost.
                        action.AddMissingSynchronizerIDs(otherAction);

                        // Reading back turns Urgent into High, so a known Urgent action that
                        // now reads as High keeps Urgent instead of being lowered.
                        if (otherAction.Priority == ActionPriorityType.Urgent && action.Priority == ActionPriorityType.High)
                            action.Priority = otherAction.Priority;

                        // When the states agree, a Scheduled action takes its Done flag from the
                        // known item, and a future one deleted on the client marks the known item
                        // deleted too.
                        if (action.State == otherAction.State) {
                            if (action.State == ActionStateType.Scheduled) {
                                action.Done = otherAction.Done;

                                if (action.ScheduledFor >= DateTime.Today && action.IsDeleted)
                                    otherAction.IsDeleted = action.IsDeleted;
                            }

                            break;
                        }
                        else {
                            // Inbox is written to the client as an unchanged status, which reads
                            // back as DoAsap, so a known Inbox action stays in Inbox.
                            if (otherAction.State == ActionStateType.Inbox && action.State == ActionStateType.DoAsap)
                                action.State = ActionStateType.Inbox;

                            // When the states differ but both sides are done, the known state is
                            // put back through ForceState, so a finished action keeps the state it
                            // had on the host.
                            if (otherAction.Done && action.Done)
                                action.ForceState(otherAction.State);
                        }

                        break;
                    }
                }
            }

            if (!matched) {
                if (action != null) {
                    // An unmatched Scheduled action with negative DueDays is flagged as deleted.
                    if (action.State == ActionStateType.Scheduled && action.DueDays < 0)
                        action.IsDeleted = true;
                }

                // An unmatched contact has no known photo reference to reuse, so its photo is
                // always loaded when the client has one.
                if (contact != null && contact.ImageRaw != null)
                    LoadContactPhoto(contact);
            }
        }

        /// <summary>
        /// Opens the client contact by its stored id, finds the attachment marked as contact photo,
        /// copies it through a temporary file into a byte array and stores that under a new Guid in
        /// _ReferenceDatas. Callers only pass contacts whose ImageRaw is set; a contact without a
        /// stored id is left unchanged.
        /// </summary>
        private void LoadContactPhoto(IContact contact) {
            var id = contact.SynchronizerIDs.Get(_OutlookSynchronizerSettings);
            if (id != null) {
                var foundItem = (Outlook._ContactItem)_Application.Session.GetItemFromID(id);
                if (foundItem.HasPicture) {
                    foreach (Outlook.Attachment attachment in foundItem.Attachments) {
                        var isContactPhoto = (bool)attachment.PropertyAccessor.GetProperty("Attachment.IsContactPhoto");
                        if (isContactPhoto) {
                            // The path is resolved against the process's current directory, and
                            // the same name is used for every photo, so the file is deleted before
                            // the next one is written.
                            var tempFilename = Path.GetFullPath("temp.obvevan");

                            attachment.SaveAsFile(tempFilename);

                            var stream = new FileStream(tempFilename, FileMode.Open, FileAccess.Read, FileShare.Read);

                            // The buffer is sized to the file length so the whole photo is read in
                            // one call.
                            var data = new byte[stream.Length];
                            stream.Read(data, 0, data.Length);

                            stream.Close();

                            // Each load creates a new key, so a reloaded photo gets a new entry
                            // rather than replacing an older one.
                            contact.ImageRaw.DataKey = Guid.NewGuid();

                            var referenceData = new ReferenceData {
                                Key = contact.ImageRaw.DataKey.Value,
                                Data = data
                            };

                            contact.ImageRaw.Size = data.Length;
                            // Size and Hashkey come from the loaded bytes, with Hashkey taken from
                            // the ReferenceData after Data is set.
                            contact.ImageRaw.Hashkey = referenceData.Hashkey;

                            _ReferenceDatas.Add(referenceData);

                            // Retries until the file is gone, pausing 10 ms before each attempt
                            // and a further 100 ms after a failed one, for example while the file
                            // is still held open.
                            while (File.Exists(tempFilename)) {
                                try {
                                    Thread.Sleep(10);
                                    File.Delete(tempFilename);
                                }
                                catch (Exception) {
                                    Thread.Sleep(100);
                                }
                            }
                        }
                    }
                }

                // The contact is closed without saving, so reading the photo changes nothing on
                // the client.
                foundItem.Close(Outlook.OlInspectorClose.olDiscard);
            }
        }

        /// <summary>
        /// Fills a client task from an action. An action without a date gets the 4501-01-01 due
        /// date, which the task reader treats as no date because its year is 3000 or later.
        /// </summary>
        private static void SaveAt(Outlook._TaskItem result, IAction item) {
            if (item.ScheduledFor != null)
                result.DueDate = item.ScheduledFor.Value;
            else
                result.DueDate = new DateTime(4501, 1, 1);

            result.Subject = item.Title;

            // Inbox, Scheduled and any other state leave Status unchanged, so an existing task
            // keeps its current status and a new one keeps the client default.
            switch (item.State) {
                case ActionStateType.Delegated:
                    result.Status = Outlook.OlTaskStatus.olTaskWaiting;
                    break;

                // Someday and Hold both become Deferred; reading back tells them
                // apart only by whether the due date is the year-4501 placeholder.
                case ActionStateType.Someday:
                case ActionStateType.Hold:
                    result.Status = Outlook.OlTaskStatus.olTaskDeferred;
                    break;

                case ActionStateType.DoAsap:
                    result.Status = Outlook.OlTaskStatus.olTaskNotStarted;
                    break;
            }

            // Tags are joined with ";" and no spaces, each in its string form; for example, tags
            // Home and Work give "Home;Work", which ReadTags splits back apart.
            var tags = string.Empty;
            foreach (var tag in item.Tags) {
                if (tags.Length > 0)
                    tags += ";";

                tags += tag;
            }

            if (result.Complete != item.Done)
                result.Complete = item.Done;

            result.Categories = tags;
            result.Body = item.Notes;
            result.Importance = TranslateTo(item.Priority);
        }

        /// <summary>
        /// Normal maps to Normal and Low to Low; every other priority, including Urgent,
        /// becomes High, so Urgent reads back as High.
        /// </summary>
        private static Outlook.OlImportance TranslateTo(ActionPriorityType priority) {
            switch (priority) {
                case ActionPriorityType.Normal:
                    return Outlook.OlImportance.olImportanceNormal;

                case ActionPriorityType.Low:
                    return Outlook.OlImportance.olImportanceLow;
            }

            return Outlook.OlImportance.olImportanceHigh;
        }

        /// <summary>
        /// Start is the scheduled date plus StartTime, and End is Start plus Duration minutes, so
        /// both must have values whenever ScheduledFor does. Reminders are set only for starts from
        /// 07:00 to 22:59: 06:45 and 23:30 get none, 22:15 gets one. Without a date, times and
        /// reminder are left as they are.
        /// </summary>
        private static void SaveAt(Outlook._AppointmentItem result, IAction item) {
            if (item.ScheduledFor != null) {
                DateTime dt = item.ScheduledFor.Value;
                dt = dt.Add(item.StartTime.Value);
                result.Start = dt;
                result.End = result.Start.AddMinutes(item.Duration.Value);

                if (result.Start.Hour > 22 || result.Start.Hour < 7)
                    result.ReminderSet = false;
                else
                    result.ReminderSet = true;
            }

            result.Subject = item.Title;
            result.Body = item.Notes;

            var tags = string.Empty;
            foreach (var tag in item.Tags) {
                if (tags.Length > 0)
                    tags += ";";

                tags += tag;
            }

            result.Categories = tags;
            result.Importance = TranslateTo(item.Priority);
        }

        /// <summary>
        /// Writes up to three e-mail addresses into the client's slots; with fewer addresses the
        /// remaining slots are not cleared, so an existing client contact keeps whatever they held
        /// before.
        /// </summary>
        private static void SaveAt(Outlook._ContactItem result, IContact item) {
            result.FirstName = item.Firstname;
            result.LastName = item.Lastname;
            result.BusinessFaxNumber = item.BusinessFax;
            result.BusinessTelephoneNumber = item.BusinessPhone;
            result.CompanyName = item.Company;
            result.MobileTelephoneNumber = item.MobilePhone;
            result.HomeFaxNumber = item.PrivateFax;
            result.HomeTelephoneNumber = item.PrivatePhone;

            if (item.EMails.Count > 0)
                result.Email1Address = item.EMails[0];

            if (item.EMails.Count > 1)
                result.Email2Address = item.EMails[1];

            if (item.EMails.Count > 2)
                result.Email3Address = item.EMails[2];

            var tags = string.Empty;
            foreach (var tag in item.Tags) {
                if (tags.Length > 0)
                    tags += ";";

                tags += tag;
            }

            result.Categories = tags;
        }

        /// <summary>
        /// Walks subfolders first, depth first, then the folder's own items; entries that are not
        /// contacts are skipped. Each contact is copied into a new host contact with its EntryID,
        /// and a photo is only marked by a reference stub here, with the bytes loaded later in
        /// FinishDeserialization when needed.
        /// </summary>
        private void ProccessContactFolder(Outlook.MAPIFolder folder) {
            foreach (Outlook.MAPIFolder subFolder in folder.Folders) {
                ProccessContactFolder(subFolder);
            }

            foreach (var item in folder.Items) {
                var foundItem = item as Outlook._ContactItem;

                if (foundItem != null) {
                    IContact contact;

                    contact = InstanceCreator.Create<IContact>();
                    contact.BusinessFax = foundItem.BusinessFaxNumber;
                    contact.BusinessPhone = foundItem.BusinessTelephoneNumber;
                    contact.Company = foundItem.CompanyName;
                    contact.Firstname = foundItem.FirstName;
                    contact.Lastname = foundItem.LastName;
                    contact.MobilePhone = foundItem.MobileTelephoneNumber;
                    contact.PrivateFax = foundItem.HomeFaxNumber;
                    contact.PrivatePhone = foundItem.HomeTelephoneNumber;

                    // Empty slots are skipped, so EMails holds only addresses that are actually
                    // filled in.
                    if (!string.IsNullOrEmpty(foundItem.Email1Address))
                        contact.EMails.Add(foundItem.Email1Address);

                    if (!string.IsNullOrEmpty(foundItem.Email2Address))
                        contact.EMails.Add(foundItem.Email2Address);

                    if (!string.IsNullOrEmpty(foundItem.Email3Address))
                        contact.EMails.Add(foundItem.Email3Address);

                    foreach (var tag in ReadTags(foundItem.Categories)) {
                        var foundTag = InstanceCreator.Create<ITag>();
                        foundTag.Title = tag;

                        contact.Tags.Add(foundTag);
                    }

                    contact.SynchronizerIDs.Add(_OutlookSynchronizerSettings, foundItem.EntryID);

                    // Only the first attachment marked as contact photo is used; its reference
                    // records the contact's last modification time, which FinishDeserialization
                    // compares to decide whether to reload.
                    if (foundItem.HasPicture) {
                        foreach (Outlook.Attachment attachment in foundItem.Attachments) {
                            var isContactPhoto = (bool)attachment.PropertyAccessor.GetProperty("Attachment.IsContactPhoto");

                            if (isContactPhoto) {
                                contact.ImageRaw = InstanceCreator.Create<IReference>();
                                contact.ImageRaw.Type = ReferenceType.Copy;
                                contact.ImageRaw.Source = ReferenceSource.Outlook;
                                contact.ImageRaw.Date = foundItem.LastModificationTime;

                                break;
                            }
                        }
                    }

                    _Items.Add(contact);

                    foundItem.Close(Outlook.OlInspectorClose.olDiscard);
                }
            }
        }

        /// <summary>
        /// Each appointment becomes a Scheduled action with its start date, time of day and length
        /// in whole minutes; for example, 09:00 to 10:30 gives Duration 90. Appointments carrying
        /// the configured holiday tag are read but not added, and subfolders are read before the
        /// folder's own items.
        /// </summary>
        private void ProccessCalendarFolder(Outlook.MAPIFolder folder) {
            foreach (Outlook.MAPIFolder subFolder in folder.Folders) {
                ProccessCalendarFolder(subFolder);
            }

            foreach (var item in folder.Items) {
                var foundItem = item as Outlook._AppointmentItem;

                if (foundItem != null) {
                    var action = InstanceCreator.Create<IAction>();
                    action.CreatedOn = foundItem.CreationTime;
                    action.State = ActionStateType.Scheduled;
                    action.Title = foundItem.Subject;
                    action.Notes = foundItem.Body;
                    action.ScheduledFor = foundItem.Start.Date;
                    action.StartTime = foundItem.Start.TimeOfDay;
                    action.Duration = (int)(foundItem.End.Subtract(foundItem.Start)).TotalMinutes;

                    action.SynchronizerIDs.Add(_OutlookSynchronizerSettings, foundItem.EntryID);

                    bool isHoliday = false;
                    // The loop stops at the holiday tag, so later tags are not read, but such an
                    // item is dropped anyway.
                    foreach (var tag in ReadTags(foundItem.Categories)) {
                        var foundTag = InstanceCreator.Create<ITag>();
                        foundTag.Title = tag;

                        action.Tags.Add(foundTag);

                        if (!string.IsNullOrEmpty(_OutlookSynchronizerSettings.HolidayTag) && _OutlookSynchronizerSettings.HolidayTag == tag) {
                            isHoliday = true;
                            break;
                        }
                    }

                    // ScheduledFor is the start date without time, so an appointment from earlier
                    // today is not past; one from yesterday is marked Done and deleted.
                    if (action.ScheduledFor < DateTime.Today) {
                        action.Done = true;
                        action.IsDeleted = true;
                    }

                    // Importance maps to priority one to one; no client importance reads as
                    // Urgent.
                    if (foundItem.Importance == Outlook.OlImportance.olImportanceNormal)
                        action.Priority = ActionPriorityType.Normal;

                    if (foundItem.Importance == Outlook.OlImportance.olImportanceHigh)
                        action.Priority = ActionPriorityType.High;

                    if (foundItem.Importance == Outlook.OlImportance.olImportanceLow)
                        action.Priority = ActionPriorityType.Low;

                    if (!isHoliday)
                        _Items.Add(action);

                    foundItem.Close(Outlook.OlInspectorClose.olDiscard);
                }
            }
        }

        /// <summary>
        /// Each task becomes an action whose state comes from its status: waiting becomes
        /// Delegated, deferred becomes Hold or Someday by due year, and any other status becomes
        /// DoAsap. Due dates before year 3000 become ScheduledFor, completion sets Done, and
        /// subfolders are read before the folder's own items.
        /// </summary>
        private void ProccessTaskFolder(Outlook.MAPIFolder folder) {
            foreach (Outlook.MAPIFolder subFolder in folder.Folders) {
                ProccessTaskFolder(subFolder);
            }

            foreach (var item in folder.Items) {
                var foundItem = item as Outlook._TaskItem;

                if (foundItem != null) {
                    var action = InstanceCreator.Create<IAction>();

                    switch (foundItem.Status) {
                        case Outlook.OlTaskStatus.olTaskWaiting:
                            action.State = ActionStateType.Delegated;
                            break;

                        case Outlook.OlTaskStatus.olTaskDeferred:
                            // A deferred task whose due date is year 3000 or later maps back to
                            // Someday; SaveAt writes 4501-01-01 for undated items, so an undated
                            // Someday action round-trips as Someday, while a dated one reads
                            // back as Hold.
                            action.State = foundItem.DueDate.Year < 3000 ? ActionStateType.Hold : ActionStateType.Someday;
                            break;

                        default:
                            action.State = ActionStateType.DoAsap;
                            break;
                    }

                    action.CreatedOn = foundItem.CreationTime;

                    // A due date in year 3000 or later, such as the 4501 date written for undated
                    // actions, leaves ScheduledFor unset.
                    if (foundItem.DueDate.Year < 3000)
                        action.ScheduledFor = foundItem.DueDate;

                    action.Title = foundItem.Subject;
                    action.Done = foundItem.Complete;
                    action.Notes = foundItem.Body;

                    switch (foundItem.Importance) {
                        case Outlook.OlImportance.olImportanceNormal:
                            action.Priority = ActionPriorityType.Normal;
                            break;

                        case Outlook.OlImportance.olImportanceHigh:
                            action.Priority = ActionPriorityType.High;
                            break;

                        case Outlook.OlImportance.olImportanceLow:
                            action.Priority = ActionPriorityType.Low;
                            break;
                    }

                    action.SynchronizerIDs.Add(_OutlookSynchronizerSettings, foundItem.EntryID);

                    foreach (var tag in ReadTags(foundItem.Categories)) {
                        var foundTag = InstanceCreator.Create<ITag>();
                        foundTag.Title = tag;

                        action.Tags.Add(foundTag);
                    }

                    _Items.Add(action);

                    foundItem.Close(Outlook.OlInspectorClose.olDiscard);
                }
            }
        }

        /// <summary>
        /// Splits the client's category string on ";" and trims each part; null gives an empty
        /// list, and empty parts are kept, so "a;;b" gives "a", "" and "b".
        /// </summary>
        private static IEnumerable<string> ReadTags(string categories) {
            var result = new List<string>();

            if (categories != null) {
                foreach (var foundTag in categories.Split(new[] { ';' })) {
                    result.Add(foundTag.Trim());
                }
            }

            return result;
        }

        public void StartReferenceDataSynchronisation(bool readRequired, SecureString readPassword) {
        }

        public void StopReferenceDataSynchronisation(bool abort) {
        }
    }
}
