/*
 * Imports an iCalendar (.ics) file into the host as scheduled actions; it never writes back.
 * Configure stores the settings. StartSynchronisation must run next: it reads the file and turns
 * each confirmed VEVENT into one action per occurrence, held in _internalList. GetNextLine and
 * FindMatch unfold the raw lines into name/value entries, and GetDateTime parses the date values.
 * ReadItems then merges host-side state from the known items into that list and adds deleted
 * copies of previously imported actions that no longer appear.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using Obvevan.Addins.Sdk;
namespace Obvevan.Synchronizer.Notes
{
    /// <summary>
    /// StartSynchronisation casts the configured settings to the settings type named here.
    /// </summary>
    [AddinAttribute("Lotus Notes Synchronizer", typeof(LotusNotesSynchronizerSettings))]
    public class LotusNotesSynchronizer : ISynchronizer
    {
        /// <summary>
        /// Rebuilt by every StartSynchronisation call; until the first call it is null, and
        /// ReadItems then returns null.
        /// </summary>
        List<IItemBase> _internalList;
        /// <summary>
        /// Serves both as the source of file name, tag and filter and as the key under which each
        /// action's synchronizer ID is stored and looked up.
        /// </summary>
        SynchronizerSettings _settings;

        /// <summary>
        /// Import only, which is why AddItem, RemoveItem and UpdateItem have empty bodies.
        /// </summary>
        public SynchronizerDirectionType SupportedSyncDirection
        {
            get { return SynchronizerDirectionType.Import; }
        }

        public string RemoteTranslationKey
        {
            get { return "LotusNotesSynchronizer_TranslationKey"; }
        }

        public bool IgnoreMissingDeleted
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the list built by StartSynchronisation. When that list has items, it first
        /// copies the host's state onto the matching imported actions. It then adds a deleted clone
        /// of each known action that carries an ID for these settings but is not in the list.
        /// </summary>
        public IEnumerable<IItemBase> ReadItems(IEnumerable<IItemBase> knownItems, bool buildValidSubEntries)
        {
            if (_internalList != null && _internalList.Count > 0)
            {
                foreach (IItemBase i in _internalList)
                {
                    UpdateFromKnownTask(i, knownItems);
                }
                foreach (IItemBase i in knownItems)
                {
                    IAction task = i as IAction;
                    // Only actions that were imported under these same settings qualify; actions
                    // from other sources are left alone.
                    if (task != null && !_internalList.Contains(i) && task.SynchronizerIDs.Contains(_settings))
                    {
                        // The clone, not the host's object, is marked deleted, so the known item
                        // itself is not modified here.
                        IAction newTask = (IAction)task.Clone();
                        newTask.IsDeleted = true;
                        _internalList.Add(newTask);
                    }
                }
            }
            return _internalList;
        }

        public void AddItem(IItemBase item)
        {}

        public void RemoveItem(IItemBase item)
        {}

        public void UpdateItem(IItemBase source, IItemBase destination)
        {}

        /// <summary>
        /// Only stores the settings; the file is not opened until StartSynchronisation.
        /// </summary>
        public void Configure(SynchronizerSettings synchronizerSettings, Func<string, bool> continueHandler)
        {
            _settings = synchronizerSettings;
        }

        public void StartSynchronisation(bool readRequired, SecureString readPassword)
        {
            // A fresh list, so actions from an earlier run are dropped.
            _internalList = new List<IItemBase>();

            LotusNotesSynchronizerSettings s = (LotusNotesSynchronizerSettings)_settings;

            // All lines are read into memory first, because GetNextLine has to look ahead to
            // collect folded continuation lines.
            using (StreamReader sr = new StreamReader(s.FileName))
            {
                List<string> lines = new List<string>();
                string line;
                IcsEntry entry;
                int index = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    lines.Add(line);
                }

                // A single tag instance is shared by every action created in this run.
                ITag tag = InstanceCreator.Create<ITag>();
                tag.Title = s.Tag;
                string title = null;
                string notes = null;
                string id = null;
                string status = null;
                // Index-aligned start and end times: one pair from DTSTART/DTEND, or one pair per
                // RDATE period.
                List<DateTime> from = new List<DateTime>();
                List<DateTime> until = new List<DateTime>();

                while ((entry = GetNextLine(ref index, lines)) != null)
                {
                    switch (entry.Name)
                    {
                        // Only BEGIN:VEVENT resets the per-event state; other BEGIN values such as
                        // VCALENDAR are ignored.
                        case "BEGIN":
                            if (entry.Content == "VEVENT")
                            {
                                title = null;
                                notes = null;
                                id = null;
                                status = null;
                                from.Clear();
                                until.Clear();
                            }
                            // Each continue restarts the while loop, so handled names never reach
                            // the DTSTART/DTEND checks after the switch.
                            continue;
                        case "SUMMARY":
                            title = entry.ClearContentSingleLine;
                            continue;
                        case "DESCRIPTION":
                            notes = entry.ClearContent;
                            continue;
                        case "X-LOTUS-CHILD-UID":
                            // Appends to the notes; if no DESCRIPTION came first, notes is null
                            // and the result starts with a line break.
                            notes += Environment.NewLine + entry.ClearContent;
                            continue;
                        case "UID":
                            // Replace removes every occurrence, so "remote-abc" becomes "abc".
                            id = entry.Content.Replace("remote-", string.Empty);
                            continue;
                        case "STATUS":
                            status = entry.Content;
                            continue;
                        // Repeated dates replace the single start and end; each date takes its day
                        // from the list and its clock time, UTC or local, from the earlier
                        // DTSTART/DTEND, e.g. 20140310T000000Z/... with DTSTART at 09:30:00 gives
                        // 10 March 09:30:00.
                        case "RDATE;VALUE=DATE":
                            {
                                DateTime? fromTime = null;
                                DateTime? untilTime = null;

                                // The start and end read earlier give the clock time, so
                                // DTSTART/DTEND must precede RDATE in the event.
                                if (from.Count > 0)
                                {
                                    fromTime = from[0];
                                }
                                if (until.Count > 0)
                                {
                                    untilTime = until[0];
                                }

                                from.Clear();
                                until.Clear();

                                // The content is a comma-separated list of start/end periods; a
                                // period without "/" makes dates[1] throw
                                // IndexOutOfRangeException.
                                foreach (string period in entry.Content.Split(','))
                                {
                                    string[] dates = period.Split('/');
                                    DateTime dateFrom = GetDateTime(dates[0]);
                                    DateTime dateUntil = GetDateTime(dates[1]);
                                    
                                    if (fromTime.HasValue)
                                    {
                                        dateFrom = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day, fromTime.Value.Hour, fromTime.Value.Minute, fromTime.Value.Second, fromTime.Value.Kind);
                                    }
                                    if (untilTime.HasValue)
                                    {
                                        dateUntil = new DateTime(dateUntil.Year, dateUntil.Month, dateUntil.Day, untilTime.Value.Hour, untilTime.Value.Minute, untilTime.Value.Second, untilTime.Value.Kind);
                                    }
                                    from.Add(dateFrom);
                                    until.Add(dateUntil);
                                }
                            }
                            continue;
                        case "END":
                            // END of other components is ignored, and a VEVENT without SUMMARY
                            // yields no action.
                            if (entry.Content == "VEVENT" && title != null)
                            {
                                // A null or empty Filter disables filtering; a title matching the
                                // pattern skips the whole event.
                                if (!string.IsNullOrEmpty(s.Filter) && Regex.IsMatch(title, s.Filter))
                                {
                                    continue;
                                }

                                // Events with any other STATUS, or none, produce no action.
                                if (status == "CONFIRMED")
                                {
                                    // from and until are filled in pairs by RDATE; a lone
                                    // DTSTART without DTEND ends where it starts. The UTC times
                                    // become local times here.
                                    for (int i = 0; i < from.Count; i++)
                                    {
                                        DateTime startDate = from[i].ToLocalTime();
                                        DateTime endDate = (i < until.Count ? until[i] : from[i]).ToLocalTime();

                                        IAction task = InstanceCreator.Create<IAction>();
                                        // A new Guid is used here; ReadItems replaces it with the
                                        // Id of the matching known action.
                                        task.Id = Guid.NewGuid();
                                        task.State = ActionStateType.Scheduled;
                                        task.Title = title;
                                        task.Notes = notes ?? string.Empty;
                                        task.ScheduledFor = startDate.Date;
                                        task.StartTime = startDate.TimeOfDay;
                                        // Whole minutes, truncated: 09:30 to 10:45 gives 75, and
                                        // an all-day event running from one midnight to the next
                                        // gives 1440.
                                        task.Duration = (int)endDate.Subtract(startDate).TotalMinutes;
                                        // The key is the UID plus the start's short date in the
                                        // current culture, so each UID yields at most one action
                                        // per local day.
                                        string taskID = id + " | No " + startDate.ToShortDateString();
                                        task.SynchronizerIDs.Add(_settings, taskID);
                                        task.Tags.Add(tag);

                                        bool exists = false;
                                        // If two occurrences share a key, the first one is kept.
                                        foreach (IAction t in _internalList)
                                        {
                                            if (t.SynchronizerIDs.Get(_settings) == taskID)
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                        if (exists == false)
                                        {
                                            _internalList.Add(task);
                                            // Occurrences starting before today's midnight are
                                            // still added to the list, but already marked done and
                                            // deleted.
                                            if (startDate < DateTime.Today)
                                            {
                                                task.Done = true;
                                                task.IsDeleted = true;
                                            }
                                        }
                                    }
                                }
                            }
                            continue;
                    }
                    // Names keep any parameters, because FindMatch takes everything before the
                    // first colon (e.g. "DTSTART;TZID=…"); such times have no Z and are read as
                    // local.
                    if (entry.Name.StartsWith("DTSTART", StringComparison.Ordinal) || entry.Name == "RANGE")
                    {
                        from.Clear();
                        from.Add(GetDateTime(entry.Content));
                    }
                    else if (entry.Name.StartsWith("DTEND", StringComparison.Ordinal) || entry.Name == "END")
                    {
                        until.Clear();
                        until.Add(GetDateTime(entry.Content));
                    }
                }
            }
        }

        public void StopSynchronisation(bool abort)
        {}

        /// <summary>
        /// Accepts a conflict only for a scheduled action whose external side is not missing,
        /// judged on the local item or, if that is null, the external one.
        /// </summary>
        public bool CanProcessConflict(ISynchronisationConflict conflict)
        {
            IItemBase item = conflict.LocalItem ?? conflict.ExternalItem;
            IAction action = item as IAction;
            if (action != null && !conflict.ExternalMissing && action.State == ActionStateType.Scheduled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the UTC form yyyyMMddTHHmmssZ as UTC; a time without Z, or a date alone (an all-day
        /// event, starting at midnight), is read as local time.
        /// </summary>
        static DateTime GetDateTime(string s)
        {
            // The pattern is unanchored and takes its first match anywhere in the string.
            // Prefixing "0" makes an absent time group parse as 0 and leaves present digits
            // unchanged: "20140310" gives local midnight, and "20140310T093000Z" gives 09:30 UTC.
            // If nothing matches, the empty year group makes int.Parse throw FormatException.
            Match m = Regex.Match(s, @"(?<year>\d{4})(?<month>\d{2})(?<day>\d{2})(T(?<hour>\d{2})(?<minute>\d{2})(?<second>\d{2}))?(?<utc>Z)?");
            return new DateTime(
                    int.Parse(m.Groups["year"].Value, CultureInfo.InvariantCulture),
                    int.Parse(m.Groups["month"].Value, CultureInfo.InvariantCulture),
                    int.Parse(m.Groups["day"].Value, CultureInfo.InvariantCulture),
                    int.Parse("0" + m.Groups["hour"].Value, CultureInfo.InvariantCulture),
                    int.Parse("0" + m.Groups["minute"].Value, CultureInfo.InvariantCulture),
                    int.Parse("0" + m.Groups["second"].Value, CultureInfo.InvariantCulture),
                    m.Groups["utc"].Success ? DateTimeKind.Utc : DateTimeKind.Local
                    );
        }

        /// <summary>
        /// Returns the next entry starting at index i and advances i past it and its continuation
        /// lines, or returns null at the end of the list. Leading lines that are not name:value are
        /// skipped by recursion.
        /// </summary>
        static IcsEntry GetNextLine(ref int i, IList<string> lines)
        {
            if (i >= lines.Count)
            {
                return null;
            }
            Match m = FindMatch(lines[i]);
            if (m.Success)
            {
                IcsEntry entry = new IcsEntry();
                entry.Name = m.Groups["name"].Value;
                entry.Content = m.Groups["value"].Value;
                i++;
                // Lines that are not name:value are folded into the current entry; a continuation
                // line that contains a colon with text before it is taken as a new entry instead.
                while (i < lines.Count && FindMatch(lines[i]).Success == false)
                {
                    if (lines[i].Length > 0)
                    {
                        // Drops the single leading space or tab of a folded line, so " continued"
                        // appends "continued"; empty lines are skipped.
                        entry.Content += lines[i].Substring(1);
                    }
                    i++;
                }
                return entry;
            }
            else
            {
                i++;
                return GetNextLine(ref i, lines);
            }
        }

        static Match FindMatch(string s)
        {
            // The name is everything before the first colon, and the value needs at least one
            // character, so a line like "DESCRIPTION:" does not match.
            Match m = Regex.Match(s, "^(?<name>[^:]+):(?<value>.+)$");
            if (m.Success)
            {
                string name = m.Groups["name"].Value;
                if (name.Trim().Length == 0)
                {
                    // A name made only of whitespace counts as no match, so the line is treated as
                    // a continuation.
                    return Match.Empty; // failed
                }
            }
            return m;
        }

        /// <summary>
        /// Looks for the known action with the same synchronizer ID and copies its Id and its
        /// host-side fields onto the imported action; items that are not actions, or have no ID,
        /// are left unchanged.
        /// </summary>
        private void UpdateFromKnownTask(IItemBase i, IEnumerable<IItemBase> knownItems)
        {
            IAction task = i as IAction;
            if (task != null)
            {
                string taskID = task.SynchronizerIDs.Get(_settings);
                if (taskID != null)
                {
                    foreach (IItemBase t in knownItems)
                    {
                        IAction knownTask = t as IAction;
                        if (knownTask != null && knownTask.SynchronizerIDs.Get(_settings) == taskID)
                        {
                            // Done and IsDeleted are only ever set to true here, never cleared, so
                            // a date in the past keeps its action done.
                            task.Id = knownTask.Id;
                            if (knownTask.Done)
                            {
                                task.Done = true;
                            }
                            if (knownTask.IsDeleted)
                            {
                                task.IsDeleted = true;
                            }
                            // Copy specific Fields
                            task.DoToday = knownTask.DoToday;
                            task.CustomSortId = knownTask.CustomSortId;
                            task.AddMissingSynchronizerIDs(knownTask);
                            break;
                        }
                    }
                }


            }
        }
    }
}
