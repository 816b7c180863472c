namespace Obvevan.Core.Synchronizer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Xml.Serialization;
    using Obvevan.Addins.Sdk;

    /// <summary>
    /// The store behind every stream synchronizer: all items of a store are one
    /// <see cref="TodoList"/> written as XML to the data stream, encrypted with the password when
    /// the settings ask for encryption. Each reference's data is a <see cref="ReferenceData"/>
    /// written as XML to its own stream at once, unencrypted, so a change of password leaves it
    /// readable. The streams are reached only through <see cref="Base"/>.
    /// </summary>
    public class StreamSynchronizerHelper : IStreamSynchronizerHelper
    {
        private const int KeyIterations = 10000;
        private static readonly XmlSerializer dataSerializer = new XmlSerializer(typeof(TodoList));
        private static readonly XmlSerializer referenceSerializer = new XmlSerializer(typeof(ReferenceData));

        private SecureString password;

        /// <summary>
        /// The store's items from StartSynchronisation until StopSynchronisation writes them.
        /// </summary>
        private List<IItemBase> items;

        public StreamSynchronizerBase Base { get; set; }

        /// <summary>
        /// The password of the baseline files, which are always encrypted.
        /// </summary>
        public static SecureString GetDefaultPassword()
        {
            var result = new SecureString();
            foreach (char c in "obvevan")
                result.AppendChar(c);
            result.MakeReadOnly();
            return result;
        }

        #region ISynchronizer Members

        public string RemoteTranslationKey
        {
            get { return Base.RemoteTranslationKey; }
        }

        public void Configure(SynchronizerSettings settings, Func<string, bool> continueHandler)
        {
        }

        public SynchronizerDirectionType SupportedSyncDirection
        {
            get { return SynchronizerDirectionType.Both; }
        }

        public bool IgnoreMissingDeleted
        {
            get { return false; }
        }

        /// <summary>
        /// Reads the store when reading is required; a missing data stream is an empty store.
        /// Without reading, the store is written anew from the items added.
        /// </summary>
        public void StartSynchronisation(bool readRequired, SecureString readPassword)
        {
            password = readPassword;
            items = new List<IItemBase>();
            var name = Base.GetDataStreamName();
            if (readRequired && Retry(() => Base.CanRead(name)))
            {
                var list = (TodoList)dataSerializer.Deserialize(new MemoryStream(ReadStream(name)));
                items.AddRange(FromTodoList(list));
            }
        }

        /// <summary>
        /// Writes the store unless aborted.
        /// </summary>
        public void StopSynchronisation(bool abort)
        {
            if (!abort)
            {
                var data = new MemoryStream();
                dataSerializer.Serialize(data, ToTodoList(items));
                WriteStream(Base.GetDataStreamName(), data.ToArray());
            }
            items = null;
        }

        public IEnumerable<IItemBase> ReadItems(IEnumerable<IItemBase> knownItems, bool buildValidSubEntries)
        {
            return items.ToList();
        }

        public void AddItem(IItemBase item)
        {
            items.Add(item);
        }

        public void RemoveItem(IItemBase item)
        {
            items.Remove(item);
        }

        public void UpdateItem(IItemBase newItem, IItemBase oldItem)
        {
            int index = items.IndexOf(oldItem);
            if (index < 0)
                items.Add(newItem);
            else
                items[index] = newItem;
        }

        public bool CanProcessConflict(ISynchronisationConflict conflict)
        {
            return true;
        }

        #endregion

        #region IReferenceDataSynchronizer Members

        /// <summary>
        /// Reference data is read and written at once, so there is nothing to start or stop.
        /// </summary>
        public void StartReferenceDataSynchronisation(bool readRequired, SecureString readPassword)
        {
        }

        public void StopReferenceDataSynchronisation(bool abort)
        {
        }

        public void DeleteReferenceData(IReference reference)
        {
            var name = Base.GetReferenceStreamName(reference);
            if (Retry(() => Base.CanRead(name)))
                Retry(() => { Base.DeleteStream(name); return true; });
        }

        /// <summary>
        /// Missing data comes back with no bytes and the state Missing.
        /// </summary>
        public ReferenceData LoadReferenceData(IReference reference)
        {
            var name = Base.GetReferenceStreamName(reference);
            if (!Retry(() => Base.CanRead(name)))
                return new ReferenceData { Key = reference.DataKey.Value, State = ReferenceDataState.Missing };
            using (var stream = Retry(() => Base.ReadToMemoryStream(name)))
            {
                var result = (ReferenceData)referenceSerializer.Deserialize(stream);
                result.State = ReferenceDataState.Ok;
                return result;
            }
        }

        public void SaveReferenceData(IReference reference, byte[] data)
        {
            var stream = new MemoryStream();
            referenceSerializer.Serialize(stream, new ReferenceData { Key = reference.DataKey.Value, Data = data, State = ReferenceDataState.Ok });
            stream.Position = 0;
            Retry(() => { Base.WriteMemoryStream(Base.GetReferenceStreamName(reference), stream); return true; });
        }

        #endregion

        #region Streams and encryption

        /// <summary>
        /// Runs a stream operation, trying again after RetryDelay milliseconds up to RetryCount
        /// times when it fails with an I/O error.
        /// </summary>
        private T Retry<T>(Func<T> operation)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return operation();
                }
                catch (IOException)
                {
                    if (attempt >= Base.RetryCount)
                        throw;
                }
                Thread.Sleep(Base.RetryDelay);
            }
        }

        private byte[] ReadStream(string name)
        {
            byte[] data;
            using (var stream = Retry(() => Base.ReadToMemoryStream(name)))
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                data = copy.ToArray();
            }
            return Base.Settings.EnableEncryption ? Decrypt(data) : data;
        }

        private void WriteStream(string name, byte[] data)
        {
            if (Base.Settings.EnableEncryption)
                data = Encrypt(data);
            Retry(() => { Base.WriteMemoryStream(name, new MemoryStream(data)); return true; });
        }

        /// <summary>
        /// Gives the MAC (32 bytes), salt (16), IV (16) and the AES cipher text. The AES and MAC
        /// keys are derived from the password and salt.
        /// </summary>
        private byte[] Encrypt(byte[] data)
        {
            var salt = new byte[16];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            byte[] macKey;
            using (var aes = CreateAes(salt, out macKey))
            {
                aes.GenerateIV();
                byte[] body;
                using (var encryptor = aes.CreateEncryptor())
                    body = salt.Concat(aes.IV).Concat(encryptor.TransformFinalBlock(data, 0, data.Length)).ToArray();
                using (var hmac = new HMACSHA256(macKey))
                    return hmac.ComputeHash(body).Concat(body).ToArray();
            }
        }

        /// <summary>
        /// A MAC that does not match means the password is wrong.
        /// </summary>
        private byte[] Decrypt(byte[] data)
        {
            if (data.Length < 64)
                throw new WrongPasswordException("The store is not encrypted.", null);
            byte[] macKey;
            using (var aes = CreateAes(data.Skip(32).Take(16).ToArray(), out macKey))
            {
                using (var hmac = new HMACSHA256(macKey))
                {
                    if (!hmac.ComputeHash(data, 32, data.Length - 32).SequenceEqual(data.Take(32)))
                        throw new WrongPasswordException("Wrong password.", null);
                }
                aes.IV = data.Skip(48).Take(16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(data, 64, data.Length - 64);
            }
        }

        private Aes CreateAes(byte[] salt, out byte[] macKey)
        {
            if (password == null)
                throw new WrongPasswordException("No password.", null);
            byte[] passwordBytes;
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                passwordBytes = Encoding.UTF8.GetBytes(Marshal.PtrToStringUni(pointer, password.Length));
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
            var aes = Aes.Create();
            using (var keys = new Rfc2898DeriveBytes(passwordBytes, salt, KeyIterations))
            {
                aes.Key = keys.GetBytes(32);
                macKey = keys.GetBytes(32);
            }
            return aes;
        }

        #endregion

        #region Items and records

        private static TodoList ToTodoList(IEnumerable<IItemBase> storeItems)
        {
            var list = new TodoList
            {
                Version = "1",
                Tags = new List<Tag>(),
                UserContactGroups = new List<UserContactGroup>(),
                Projects = new List<Project>(),
                Users = new List<User>(),
                ActionTemplates = new List<ActionTemplate>(),
                Actions = new List<Action>()
            };
            foreach (var item in storeItems)
            {
                var tag = item as Poco.Tag;
                if (tag != null)
                    list.Tags.Add(new Tag { Title = tag.Title, Color = tag.Color, Parents = Titles(tag) });

                var group = item as Poco.UserContactGroup;
                if (group != null)
                    list.UserContactGroups.Add(new UserContactGroup { Id = group.Id, Title = group.Title, DaysPerContact = group.DaysPerContact });

                var project = item as Poco.Project;
                if (project != null)
                    list.Projects.Add(new Project { Id = project.Id, Title = project.Title, Color = project.Color, Tags = Titles(project), Parent = project.Parent == null ? (Guid?)null : project.Parent.Id });

                var user = item as Poco.User;
                if (user != null)
                {
                    list.Users.Add(new User
                    {
                        Id = user.Id,
                        Firstname = user.Firstname,
                        Lastname = user.Lastname,
                        PrivatePhone = user.PrivatePhone,
                        PrivateFax = user.PrivateFax,
                        BusinessPhone = user.BusinessPhone,
                        BusinessFax = user.BusinessFax,
                        MobilePhone = user.MobilePhone,
                        Company = user.Company,
                        Tags = Titles(user),
                        EMails = user.EMails.ToList(),
                        ImageRaw = (Poco.Reference)user.ImageRaw,
                        SynchronizerIDs = SaveIds(user),
                        LastContact = user.LastContact,
                        ContactRequired = user.ContactRequired,
                        ContactGroup = user.ContactGroup == null ? (Guid?)null : user.ContactGroup.Id,
                        Priority = user.Priority,
                        Type = user.Type,
                        Notes = user.Notes
                    });
                }

                var template = item as Poco.ActionTemplate;
                if (template != null)
                {
                    list.ActionTemplates.Add(new ActionTemplate
                    {
                        Id = template.Id,
                        Title = template.Title,
                        Tags = Titles(template),
                        DoToday = template.DoToday,
                        CreateAsDoAsap = template.CreateAsDoAsap,
                        Notes = template.Notes,
                        Priority = template.Priority,
                        CreatePeriodsInAdvance = template.CreatePeriodsInAdvance,
                        EndDate = template.EndDate,
                        HasEndDate = template.HasEndDate,
                        Period = template.Period,
                        Project = template.Project == null ? (Guid?)null : template.Project.Id,
                        PeriodCreationPoint = template.PeriodCreationPoint,
                        PeriodCreationType = template.PeriodCreationType,
                        PeriodType = template.PeriodType,
                        StartDate = template.StartDate,
                        TemplateType = template.TemplateType
                    });
                }

                var action = item as Poco.Action;
                if (action != null)
                {
                    list.Actions.Add(new Action
                    {
                        Id = action.Id,
                        Title = action.Title,
                        Tags = Titles(action),
                        References = action.References.Cast<Poco.Reference>().ToList(),
                        CreatedOn = action.CreatedOn,
                        Done = action.Done,
                        DoneAt = action.DoneAt,
                        DoToday = action.DoToday,
                        DoTodayWasSet = action.DoTodayWasSet,
                        IsDeleted = action.IsDeleted,
                        Notes = action.Notes,
                        Project = action.Project == null ? (Guid?)null : action.Project.Id,
                        Template = action.Template == null ? null : action.Template.Id,
                        TemplateCreationId = action.TemplateCreationId,
                        ScheduledFor = action.ScheduledFor,
                        StartTime = action.StartTime == null ? (int?)null : (int)action.StartTime.Value.TotalSeconds,
                        Duration = action.Duration,
                        WaitingFor = action.WaitingFor == null ? null : action.WaitingFor.Id,
                        State = action.State,
                        LastModification = action.LastModification,
                        SynchronizerIDs = SaveIds(action),
                        Priority = action.Priority,
                        CustomSortId = action.CustomSortId,
                        HasDueDate = action.HasDueDate
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Builds the items of a store, each reference pointing at the item of the same store.
        /// References the store does not hold become entries that are not valid, holding only the
        /// id or title, which the core resolves against its own items. Tags come first, each after
        /// its parents, so a tag is in the core before the items that name it.
        /// </summary>
        private static IEnumerable<IItemBase> FromTodoList(TodoList list)
        {
            var result = new List<IItemBase>();
            var tags = new Dictionary<string, Poco.Tag>();
            foreach (var record in list.Tags ?? new List<Tag>())
                tags[record.Title] = new Poco.Tag { Title = record.Title, Color = record.Color };
            Func<string, ITag> getTag = title => tags.ContainsKey(title) ? tags[title] : new Poco.Tag { Title = title };
            foreach (var record in list.Tags ?? new List<Tag>())
                AddTags(tags[record.Title], record.Parents, getTag);
            var storedTags = tags.Values.ToList();
            foreach (var tag in tags.Values)
                AddParentsFirst(tag, storedTags, result);

            var groups = new Dictionary<Guid, Poco.UserContactGroup>();
            foreach (var record in list.UserContactGroups ?? new List<UserContactGroup>())
            {
                var group = new Poco.UserContactGroup { Id = record.Id, Title = record.Title, DaysPerContact = record.DaysPerContact };
                groups[group.Id] = group;
                result.Add(group);
            }

            var projects = new Dictionary<Guid, Poco.Project>();
            foreach (var record in list.Projects ?? new List<Project>())
            {
                var project = new Poco.Project { Id = record.Id, Title = record.Title, Color = record.Color };
                AddTags(project, record.Tags, getTag);
                projects[project.Id] = project;
                result.Add(project);
            }
            Func<Guid?, Poco.Project> getProject = id => id == null ? null : projects.ContainsKey(id.Value) ? projects[id.Value] : new Poco.Project { Id = id.Value };
            foreach (var record in list.Projects ?? new List<Project>())
                projects[record.Id].Parent = getProject(record.Parent);

            var users = new Dictionary<Guid, Poco.User>();
            foreach (var record in list.Users ?? new List<User>())
            {
                var user = new Poco.User
                {
                    Id = record.Id,
                    Firstname = record.Firstname,
                    Lastname = record.Lastname,
                    PrivatePhone = record.PrivatePhone,
                    PrivateFax = record.PrivateFax,
                    BusinessPhone = record.BusinessPhone,
                    BusinessFax = record.BusinessFax,
                    MobilePhone = record.MobilePhone,
                    Company = record.Company,
                    ImageRaw = record.ImageRaw,
                    LastContact = record.LastContact,
                    ContactRequired = record.ContactRequired,
                    Priority = record.Priority,
                    Type = record.Type,
                    Notes = record.Notes
                };
                if (record.ContactGroup != null)
                    user.ContactGroup = groups.ContainsKey(record.ContactGroup.Value) ? groups[record.ContactGroup.Value] : new Poco.UserContactGroup { Id = record.ContactGroup.Value };
                foreach (var mail in record.EMails ?? new List<string>())
                    user.EMails.Add(mail);
                AddTags(user, record.Tags, getTag);
                LoadIds(user, record.SynchronizerIDs);
                if (record.Id != null)
                    users[record.Id.Value] = user;
                result.Add(user);
            }

            var templates = new Dictionary<Guid, Poco.ActionTemplate>();
            foreach (var record in list.ActionTemplates ?? new List<ActionTemplate>())
            {
                var template = new Poco.ActionTemplate
                {
                    Id = record.Id,
                    Title = record.Title,
                    DoToday = record.DoToday,
                    CreateAsDoAsap = record.CreateAsDoAsap,
                    Notes = record.Notes,
                    Priority = record.Priority,
                    CreatePeriodsInAdvance = record.CreatePeriodsInAdvance,
                    EndDate = record.EndDate,
                    HasEndDate = record.HasEndDate,
                    Period = record.Period,
                    Project = getProject(record.Project),
                    PeriodCreationPoint = record.PeriodCreationPoint,
                    PeriodCreationType = record.PeriodCreationType,
                    PeriodType = record.PeriodType,
                    StartDate = record.StartDate,
                    TemplateType = record.TemplateType
                };
                AddTags(template, record.Tags, getTag);
                if (record.Id != null)
                    templates[record.Id.Value] = template;
                result.Add(template);
            }

            foreach (var record in list.Actions ?? new List<Action>())
            {
                var action = new Poco.Action
                {
                    Id = record.Id,
                    Title = record.Title,
                    CreatedOn = record.CreatedOn,
                    Done = record.Done,
                    DoneAt = record.DoneAt,
                    DoToday = record.DoToday,
                    DoTodayWasSet = record.DoTodayWasSet,
                    IsDeleted = record.IsDeleted,
                    Notes = record.Notes,
                    Project = getProject(record.Project),
                    TemplateCreationId = record.TemplateCreationId,
                    ScheduledFor = record.ScheduledFor,
                    StartTime = record.StartTime == null ? (TimeSpan?)null : TimeSpan.FromSeconds(record.StartTime.Value),
                    Duration = record.Duration,
                    Priority = record.Priority,
                    CustomSortId = record.CustomSortId,
                    HasDueDate = record.HasDueDate
                };
                if (record.Template != null)
                    action.Template = templates.ContainsKey(record.Template.Value) ? templates[record.Template.Value] : new Poco.ActionTemplate { Id = record.Template };
                if (record.WaitingFor != null)
                    action.WaitingFor = users.ContainsKey(record.WaitingFor.Value) ? users[record.WaitingFor.Value] : new Poco.User { Id = record.WaitingFor };
                action.ForceState(record.State);
                foreach (var reference in record.References ?? new List<Poco.Reference>())
                    action.References.Add(reference);
                AddTags(action, record.Tags, getTag);
                LoadIds(action, record.SynchronizerIDs);
                action.LastModification = record.LastModification;
                result.Add(action);
            }
            return result;
        }

        private static List<string> Titles(ITaggedItem item)
        {
            return item.Tags.Select(t => t.Title).ToList();
        }

        private static void AddTags(ITaggedItem item, IEnumerable<string> titles, Func<string, ITag> getTag)
        {
            foreach (var title in titles ?? new List<string>())
                item.Tags.Add(getTag(title));
        }

        private static void AddParentsFirst(Poco.Tag tag, ICollection<Poco.Tag> stored, List<IItemBase> result)
        {
            if (result.Contains(tag))
                return;
            stored.Remove(tag);
            foreach (var parent in tag.Tags.OfType<Poco.Tag>().Where(stored.Contains).ToList())
                AddParentsFirst(parent, stored, result);
            result.Add(tag);
        }

        /// <summary>
        /// Each id as the synchronizer's settings id, a colon and the item's id there.
        /// </summary>
        private static List<string> SaveIds(Poco.ItemBase item)
        {
            return ((Poco.SynchronizerIdList)item.SynchronizerIDs).Entries.Select(e => e.Key + ":" + e.Value).ToList();
        }

        private static void LoadIds(Poco.ItemBase item, IEnumerable<string> ids)
        {
            foreach (var id in ids ?? new List<string>())
                item.SynchronizerIDs.Add(new SynchronizerSettings(string.Empty, new Guid(id.Substring(0, 36))), id.Substring(37));
        }

        #endregion
    }
}
