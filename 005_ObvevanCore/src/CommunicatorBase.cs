using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Addins;
using Obvevan.Core.Handlers;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;
using ActionTemplate = Obvevan.Core.Poco.ActionTemplate;
using Tag = Obvevan.Core.Poco.Tag;

namespace Obvevan.Core
{
    /// <summary>
    /// The code that is in Obvevan.Core, that all platforms use.
    /// </summary>
    public abstract class CommunicatorBase : IDisposable
    {
        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicatorBase"/> class.
        /// </summary>
        /// <param name="getPassword">The get password method.</param>
        public CommunicatorBase(Func<string, SecureString> getPassword)
        {
            // CreateTagList is virtual and runs before any constructor body of the derived class,
            // so it cannot rely on fields that body sets.
            tagList = CreateTagList();
            this.getPassword = getPassword;
            // Synchronizer add-ins are scanned here, before any unlock can ask the core for
            // synchronizers.
            AddinManager<ISynchronizer, SynchronizerSettings>.Scan();
            // A static event keeps a reference to this instance until Dispose detaches it.
            ManagerCore.ReportWarning += new NotifyEventHandler<string>(ManagerCoreReportWarning);
        }

        /// <summary>
        /// Locks the storage and detaches from the warning reports.
        /// </summary>
        public void Dispose()
        {
            // Lock first, so auto-sync on lock and the save run before the instance is released.
            Lock();
            GC.SuppressFinalize(this);
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in the constructor.
            ManagerCore.ReportWarning -= new NotifyEventHandler<string>(ManagerCoreReportWarning);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="CommunicatorBase"/> class.
        /// </summary>
        ~CommunicatorBase()
        {
            Dispose();
        }

        #endregion


        #region Private fields

        /// <summary>
        /// Get the SecureString for the obvevan account.
        /// </summary>
        private readonly Func<string, SecureString> getPassword;
        private readonly IObservableListEx<ITag> tagList;
        private ManagerCore core;
        private bool isLocked;
        private IProgressWindow progressWindow;
        private ViewFilter selectedActionFilter;
        private List<IItemBase> selectedItems;
        private ViewFilter selectedUserFilter;
        private bool syncHasFatalError;
        private string textFilter;
        private TorlaLin torlaLin;
        protected Updater updater;
        private NotifyEventHandler beforeSync;
        private ItemBaseChangeEventHandler<ActionTemplate> actionTemplateChanged;
        private ItemBaseChangeEventHandler<Tag> actionTagChanged;

        #endregion


        #region Abstract methods

        /// <summary>
        /// Creates the tag list.
        /// </summary>
        /// <returns>IObservableListEx&lt;ITag&gt;.</returns>
        protected abstract IObservableListEx<ITag> CreateTagList();

        /// <summary>
        /// Manager the core report warning.
        /// </summary>
        /// <param name="warningTranslationKey">The warning translation key.</param>
        protected abstract void ManagerCoreReportWarning(string warningTranslationKey);

        /// <summary>
        /// Method that invokes a method in the GUI thread
        /// </summary>
        protected abstract object Invoke(Delegate method, object[] objects);

        /// <summary>
        /// Method that begins to invoke a method in the GUI thread
        /// </summary>
        protected abstract void BeginInvoke(Delegate method, object[] objects);

        /// <summary>
        /// Method that shows a yes/no dialog.
        /// </summary>
        protected abstract bool AskUserToContinue(string text);

        /// <summary>
        /// Method that configures the synchronizer.
        /// </summary>
        protected abstract bool Configure(ISynchronizer synchronizer, IEnumerable<SynchronisationConflict> conflicts);

        /// <summary>
        /// Method that is called when the update check is finished.
        /// </summary>
        protected abstract void UpdateCheckFinished(bool reportIfUpToDate);

        /// <summary>
        /// Method that checks if we trust the update file signer.
        /// </summary>
        protected abstract bool IsTrusted(string filename);

        /// <summary>
        /// Creates the progress window.
        /// </summary>
        /// <returns>IProgressWindow.</returns>
        protected abstract IProgressWindow CreateProgressWindow();

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets the show all tags.
        /// </summary>
        /// <value>The show all tags.</value>
        public IObservableListEx<ITag> Tags
        {
            get { return tagList; }
        }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        public List<IItemBase> SelectedItems
        {
            get { return selectedItems; }
            set
            {
                selectedItems = value;
                OnSelectedItemsChanged();
            }
        }

        /// <summary>
        /// Gets the core.
        /// </summary>
        /// <value>The core.</value>
        public ManagerCore Core
        {
            get { return core; }
        }


        /// <summary>
        /// Gets the selected tags.
        /// </summary>
        /// <value>The selected tags.</value>
        public IEnumerable<ITag> SelectedTags
        {
            get
            {
                // Without an action filter there are no selected tags; setting tags is then
                // ignored but the change event is still raised.
                if (selectedActionFilter == null)
                    return new List<ITag>();
                return selectedActionFilter.SelectedActionTags;
            }
            set
            {
                if (selectedActionFilter != null)
                    selectedActionFilter.SelectedActionTags = value;

                OnSelectedTodoViewModeChanged();
            }
        }

        public ViewFilter SelectedActionFilter
        {
            get { return selectedActionFilter; }
            set
            {
                selectedActionFilter = value;
                OnSelectedTodoViewModeChanged();
            }
        }

        public ViewFilter SelectedUserFilter
        {
            get { return selectedUserFilter; }
            set
            {
                selectedUserFilter = value;
                OnSelectedUserViewModeChanged();
            }
        }

        /// <summary>
        /// Gets the Obvevan manager.
        /// </summary>
        /// <value>The Obvevan manager.</value>
        public TorlaLin TorlaLin
        {
            get { return torlaLin; }
        }


        /// <summary>
        /// Gets or sets the text filter.
        /// </summary>
        /// <value>The text filter.</value>
        public string TextFilter
        {
            get { return textFilter; }
            set
            {
                // The text filter applies to both lists, so both change events are raised.
                textFilter = value;
                OnSelectedTodoViewModeChanged();
                OnSelectedUserViewModeChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        public bool IsLocked
        {
            // Locked whenever there is no core, whatever the flag says.
            get { return core == null || isLocked; }
            // Without a core the flag cannot be set to false.
            set { isLocked = core == null || value; }
        }

        private bool lockUnlockRunning;

        /// <summary>
        /// Gets a value indicating whether a LockUnlock is currently running.
        /// </summary>
        public bool IsLockUnlockRunning { get{ return lockUnlockRunning; } }

        private void SetIsLockUnlockRunning(bool value)
        {
            lockUnlockRunning = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is sync active.
        /// </summary>
        /// <value><c>true</c> if this instance is sync active; otherwise, <c>false</c>.</value>
        public bool IsSyncActive
        {
            get { return core != null && core.IsSyncActive; }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Executes a synchronisation in the background while the progress window is shown.
        /// </summary>
        public bool ExecuteSynchronisation(bool changePassword, ConfiguredSynchronizer synchronizer, FavorDirectionType favorDirection, Func<ISynchronizer, IEnumerable<SynchronisationConflict>, bool> configureSynchronisation, Func<string, bool> changePasswordFunction)
        {
            try
            {
                progressWindow = CreateProgressWindow();

                SynchronisationDelegate synchronisation = new SynchronisationDelegate(DoSync);
                // DoSync runs on a thread-pool thread; progressWindow is assigned first because
                // both DoSync and SyncFinished read that field rather than receiving it.
                synchronisation.BeginInvoke(changePassword, synchronizer, favorDirection, configureSynchronisation, changePasswordFunction, new AsyncCallback(SyncFinished), null);

                // The default synchronizer gets a null title and any other synchronizer shows its
                // settings name. The return value below reflects the background run only once
                // DoSync has finished, since DoSync sets syncHasFatalError.
                progressWindow.Start(synchronizer == core.GetDefaultSynchronizer() ? null : synchronizer.Settings.Name);
            }
            finally
            {
                if (progressWindow != null)
                {
                    progressWindow.Stop();
                    progressWindow = null;
                }
            }

            return !syncHasFatalError;
        }

        /// <summary>
        /// Opens the storage and loads its data with the default synchronizer.
        /// </summary>
        public void Unlock()
        {
            try
            {
                // The flag is cleared in finally, so it does not stay set when the work throws.
                SetIsLockUnlockRunning(true);

                if (IsLocked)
                {
                    core = new ManagerCore();
                    torlaLin = new TorlaLin(core);

                    // Handlers are attached before the first synchronisation so any item events it
                    // raises while loading are already forwarded.
                    core.HasChangesChanged += OnHasChanges;
                    core.HasUndoChanged += OnHasUndoChanged;
                    torlaLin.ActionAdded += OnActionAdded;
                    torlaLin.ActionChanged += OnActionChanged;
                    torlaLin.ActionDeleted += OnActionDeleted;
                    torlaLin.ActionTemplateAdded += OnActionTemplateAdded;
                    torlaLin.ActionTemplateChanged += OnActionTemplateChanged;
                    torlaLin.ActionTemplateDeleted += OnActionTemplateDeleted;
                    torlaLin.ProjectAdded += OnProjectAdded;
                    torlaLin.ProjectChanged += OnProjectChanged;
                    torlaLin.ProjectDeleted += OnProjectDeleted;
                    torlaLin.TagAdded += OnTagAdded;
                    torlaLin.TagChanged += OnTagChanged;
                    torlaLin.TagDeleted += OnTagDeleted;
                    torlaLin.UserAdded += OnUserAdded;
                    torlaLin.UserChanged += OnUserChanged;
                    torlaLin.UserDeleted += OnUserDeleted;
                    torlaLin.UserContactGroupAdded += OnUserContactGroupAdded;
                    torlaLin.UserContactGroupChanged += OnUserContactGroupChanged;
                    torlaLin.UserContactGroupDeleted += OnUserContactGroupDeleted;

                    // OverwriteLocal loads the stored data into the new core; on failure the core
                    // is disposed, both objects are dropped and the instance stays locked.
                    bool success = ExecuteSynchronisation(false, core.GetDefaultSynchronizer(), FavorDirectionType.OverwriteLocal, null, null);

                    if (!success)
                    {
                        IsLocked = true;
                        core.Dispose();
                        core = null;
                        torlaLin = null;
                    }
                    else
                    {
                        IsLocked = false;
                        OnUnlocked();

                        // Attached only after the first load, so that load does not raise
                        // BeforeSync or AfterSync for listeners.
                        core.BeforeSync += OnBeforeSynchronize;
                        core.AfterSync += OnAfterSync;

                        // A leftover update folder is removed on unlock. The setting is cleared
                        // only when the folder is really gone; a failed delete is ignored, so it
                        // is tried again on the next unlock.
                        string updateWorkingPath = ManagerCore.Settings.UpdateWorkingPath;
                        if (!string.IsNullOrEmpty(updateWorkingPath))
                        {
                            if (Directory.Exists(updateWorkingPath))
                            {
                                try
                                {
                                    Directory.Delete(updateWorkingPath, true);
                                    if (!Directory.Exists(updateWorkingPath))
                                        ManagerCore.Settings.UpdateWorkingPath = null;
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                ManagerCore.Settings.UpdateWorkingPath = null;
                            }
                        }

                        foreach (ConfiguredSynchronizer synchronizer in core.Synchronizers)
                        {
                            // Bit 1 of AutoSync means syncing on unlock; for example AutoSync 3
                            // syncs here and again on lock.
                            if ((synchronizer.Settings.AutoSync & SynchronizerAutoSyncType.OnUnlock) > 0)
                                Sync(synchronizer);
                        }
                    }
                }
            }
            finally
            {
                SetIsLockUnlockRunning(false);
            }
        }

        /// <summary>
        /// Saves and closes the storage.
        /// </summary>
        public void Lock()
        {
            try
            {
                SetIsLockUnlockRunning(true);

                if (!IsLocked)
                {
                    foreach (ConfiguredSynchronizer synchronizer in core.Synchronizers)
                    {
                        // Bit 2 of AutoSync means syncing on lock; these runs come before the save
                        // so the default store gets what they changed.
                        if ((synchronizer.Settings.AutoSync & SynchronizerAutoSyncType.OnLock) > 0)
                            Sync(synchronizer);
                    }

                    // Saves only when the core reports changes; it must run while core is still
                    // set.
                    SaveToFile(false);

                    if (core != null)
                    {
                        core.BeforeSync -= OnBeforeSynchronize;
                        core.AfterSync -= OnAfterSync;
                        core.HasChangesChanged -= OnHasChanges;
                        core.HasUndoChanged -= OnHasUndoChanged;
                        core.Dispose();
                        core = null;
                    }

                    if (torlaLin != null)
                    {
                        torlaLin.ActionAdded -= OnActionAdded;
                        torlaLin.ActionChanged -= OnActionChanged;
                        torlaLin.ActionDeleted -= OnActionDeleted;
                        torlaLin.ActionTemplateAdded -= OnActionTemplateAdded;
                        torlaLin.ActionTemplateChanged -= OnActionTemplateChanged;
                        torlaLin.ActionTemplateDeleted -= OnActionTemplateDeleted;
                        torlaLin.ProjectAdded -= OnProjectAdded;
                        torlaLin.ProjectChanged -= OnProjectChanged;
                        torlaLin.ProjectDeleted -= OnProjectDeleted;
                        torlaLin.TagAdded -= OnTagAdded;
                        torlaLin.TagChanged -= OnTagChanged;
                        torlaLin.TagDeleted -= OnTagDeleted;
                        torlaLin.UserAdded -= OnUserAdded;
                        torlaLin.UserChanged -= OnUserChanged;
                        torlaLin.UserDeleted -= OnUserDeleted;
                        torlaLin.UserContactGroupAdded -= OnUserContactGroupAdded;
                        torlaLin.UserContactGroupChanged -= OnUserContactGroupChanged;
                        torlaLin.UserContactGroupDeleted -= OnUserContactGroupDeleted;
                        torlaLin = null;
                    }

                    // The setter keeps IsLocked true anyway once core is null; OnLocked comes last
                    // so listeners see the locked state.
                    IsLocked = true;
                    OnLocked();
                }
            }
            finally
            {
                SetIsLockUnlockRunning(false);
            }
        }

        #endregion


        #region private methods

        /// <summary>
        /// does the sync with the given SynchronizerSettings
        /// </summary>
        /// <param name="changePassword">if set to <c>true</c>, the store is written under a new password.</param>
        /// <param name="synchronizer">The synchronizer.</param>
        /// <param name="externalFavourDirection">The external favour direction.</param>
        /// <param name="configureSynchronisation">Lets the user configure the conflicts; returns false to cancel.</param>
        private void DoSync(bool changePassword, ConfiguredSynchronizer synchronizer, FavorDirectionType externalFavourDirection, Func<ISynchronizer, IEnumerable<SynchronisationConflict>, bool> configureSynchronisation, Func<string, bool> changePasswordFunction)
        {
            // Reset for every run; ExecuteSynchronisation reads this shared flag as the run's
            // result.
            syncHasFatalError = false;

            try
            {
                // A password kept in the settings is turned into a SecureString only when none is
                // held yet, so a password entered at the prompt is not replaced by the stored one.
                if (synchronizer.Password == null && string.IsNullOrEmpty(synchronizer.Settings.Password) == false)
                {
                    var securePassword = new SecureString();
                    var password = synchronizer.Settings.Password;

                    foreach (char t in password)
                    {
                        securePassword.AppendChar(t);
                    }

                    // Password is always converted to a securestring on sync
                    synchronizer.Password = securePassword;
                }
                // Encryption counts as a security failure from the start, so an encrypted store
                // always goes through the password path; unencrypted stores run with a null
                // password.
                var hasSecurityFailed = synchronizer.Settings.EnableEncryption;

                // Repeats until a run ends without WrongPasswordException. Each wrong password
                // clears the stored one, so the next pass asks the user again; cancelling the
                // prompt ends the loop as a fatal error.
                while (true)
                {
                    bool success;
                    try
                    {
                        success = DoSync(changePassword, synchronizer, externalFavourDirection, configureSynchronisation, hasSecurityFailed, changePasswordFunction);
                        if (!success)
                        {
                            syncHasFatalError = true;
                        }
                        break;
                    }
                    catch (WrongPasswordException)
                    {
                        hasSecurityFailed = true;
                        synchronizer.Password = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception ends the run; it is shown in the progress window, logged,
                // and makes the result false.
                progressWindow.ShowError(ex.ToString());
                core.Log(LogMessageType.Error, ex.ToString());
                syncHasFatalError = true;
            }

        }

        private bool DoSync(bool changePassword, ConfiguredSynchronizer synchronizer, FavorDirectionType externalFavourDirection, Func<ISynchronizer, IEnumerable<SynchronisationConflict>, bool> configureSynchronisation, bool hasSecurityFailed, Func<string, bool> changePasswordFunction)
        {
            if (hasSecurityFailed)
            {
                // The default synchronizer is asked for with a null name and any other one with
                // its settings name; a null answer means the user gave no password.
                if (synchronizer.Password == null)
                {
                    var isDefault = core.GetDefaultSynchronizer() == synchronizer;
                    synchronizer.Password = getPassword(isDefault ? null : synchronizer.Settings.Name);
                }

                if (synchronizer.Password == null)
                    return (false);
            }
            else
            {
                // Without encryption any held password is dropped before the run.
                synchronizer.Password = null;
            }

            // Changing the password writes the whole store again under a new password, asked
            // through the same callback as the current one; a null answer cancels.
            if (changePassword)
            {
                var newPassword = getPassword(core.GetDefaultSynchronizer() == synchronizer ? null : synchronizer.Settings.Name);
                if (newPassword == null)
                    return (false);
                synchronizer.Password = newPassword;
            }

            core.Synchronize(synchronizer.Password, synchronizer, externalFavourDirection, configureSynchronisation, changePasswordFunction, progressWindow);

            return (true);

        }

        /// <summary>
        /// Closes the progress window when the background synchronisation has finished.
        /// </summary>
        /// <param name="result">The result of the asynchronous call.</param>
        private void SyncFinished(IAsyncResult result)
        {
            // Runs on the thread-pool thread when DoSync ends, so Stop is marshalled to the GUI
            // thread without waiting for it.
            BeginInvoke(new NotifyEventHandler(progressWindow.Stop), null);
        }

        #endregion

        #region Locking

        #region Events

        /// <summary>
        /// Occurs when [has changes changed].
        /// </summary>
        public event NotifyEventHandler HasChangesChanged;

        /// <summary>
        /// Occurs when [has undo changed].
        /// </summary>
        public event NotifyEventHandler HasUndoChanged;

        /// <summary>
        /// Occurs when [selected todo view mode changed].
        /// </summary>
        public event NotifyEventHandler SelectedTodoViewModeChanged;

        /// <summary>
        /// Occurs when [selected user view mode changed].
        /// </summary>
        public event NotifyEventHandler SelectedUserViewModeChanged;

        /// <summary>
        /// Occurs when [selected items changed].
        /// </summary>
        public event NotifyEventHandler SelectedItemsChanged;

        /// <summary>
        /// Occurs when [locked].
        /// </summary>
        public event NotifyEventHandler Locked;

        /// <summary>
        /// Occurs when [unlocked].
        /// </summary>
        public event NotifyEventHandler Unlocked;

        /// <summary>
        /// Adds a handler that is called before a synchronisation.
        /// </summary>
        internal void AddBeforeSyncHandler(NotifyEventHandler handler)
        {
            beforeSync += handler;
        }

        /// <summary>
        /// Removes a handler that is called before a synchronisation.
        /// </summary>
        internal void RemoveBeforeSyncHandler(NotifyEventHandler handler)
        {
            beforeSync -= handler;
        }

        /// <summary>
        /// Occurs when [after synchronize].
        /// </summary>
        public event NotifyEventHandler AfterSync;

        /// <summary>
        /// Occurs when [action added].
        /// </summary>
        public event NotifyEventHandler<IAction> ActionAdded;

        /// <summary>
        /// Occurs when [action changed].
        /// </summary>
        public event ItemBaseChangeEventHandler<IAction> ActionChanged;

        /// <summary>
        /// Occurs when [action deleted].
        /// </summary>
        public event NotifyEventHandler<IAction> ActionDeleted;

        /// <summary>
        /// Occurs when [action template added].
        /// </summary>
        public event NotifyEventHandler<IActionTemplate> ActionTemplateAdded;

        /// <summary>
        /// Adds a handler that is called when an action template changed.
        /// </summary>
        internal void AddActionTemplateChangedHandler(ItemBaseChangeEventHandler<ActionTemplate> handler)
        {
            actionTemplateChanged += handler;
        }

        /// <summary>
        /// Removes a handler that is called when an action template changed.
        /// </summary>
        internal void RemoveActionTemplateChangedHandler(ItemBaseChangeEventHandler<ActionTemplate> handler)
        {
            actionTemplateChanged -= handler;
        }

        /// <summary>
        /// Occurs when [action template deleted].
        /// </summary>
        public event NotifyEventHandler<IActionTemplate> ActionTemplateDeleted;

        /// <summary>
        /// Occurs when [project added].
        /// </summary>
        public event NotifyEventHandler<IProject> ProjectAdded;

        /// <summary>
        /// Occurs when [project changed].
        /// </summary>
        public event ItemBaseChangeEventHandler<IProject> ProjectChanged;

        /// <summary>
        /// Occurs when [project deleted].
        /// </summary>
        public event NotifyEventHandler<IProject> ProjectDeleted;

        /// <summary>
        /// Occurs when [user contact group added].
        /// </summary>
        public event NotifyEventHandler<IContactGroup> UserContactGroupAdded;

        /// <summary>
        /// Occurs when [user contact group changed].
        /// </summary>
        public event ItemBaseChangeEventHandler<IContactGroup> UserContactGroupChanged;

        /// <summary>
        /// Occurs when [user contact group deleted].
        /// </summary>
        public event NotifyEventHandler<IContactGroup> UserContactGroupDeleted;

        /// <summary>
        /// Occurs when [action tag added].
        /// </summary>
        public event TagEventHandler ActionTagAdded;

        /// <summary>
        /// Adds a handler that is called when a tag changed.
        /// </summary>
        internal void AddActionTagChangedHandler(ItemBaseChangeEventHandler<Tag> handler)
        {
            actionTagChanged += handler;
        }

        /// <summary>
        /// Removes a handler that is called when a tag changed.
        /// </summary>
        internal void RemoveActionTagChangedHandler(ItemBaseChangeEventHandler<Tag> handler)
        {
            actionTagChanged -= handler;
        }

        /// <summary>
        /// Occurs when [action tag deleted].
        /// </summary>
        public event TagEventHandler ActionTagDeleted;

        /// <summary>
        /// Occurs when [user added].
        /// </summary>
        public event UserEventHandler UserAdded;

        /// <summary>
        /// Occurs when [user changed].
        /// </summary>
        public event ItemBaseChangeEventHandler<IContact> UserChanged;

        /// <summary>
        /// Occurs when [user deleted].
        /// </summary>
        public event UserEventHandler UserDeleted;

        #endregion

        /// <summary>
        /// Handles the HasChangesChanged event of the core.
        /// </summary>
        protected virtual void OnHasChanges()
        {
            if (HasChangesChanged != null)
            {
                // Item and state events from the core are marshalled to the GUI thread and wait
                // until handlers have run.
                Invoke(HasChangesChanged, null);
            }
        }

        /// <summary>
        /// Handles the HasUndoChanged event of the core.
        /// </summary>
        private void OnHasUndoChanged()
        {
            if (HasUndoChanged != null)
            {
                Invoke(HasUndoChanged, null);
            }
        }

        /// <summary>
        /// Handles the AfterSync event of the core.
        /// </summary>
        private void OnAfterSync()
        {
            if (AfterSync != null)
            {
                Invoke(AfterSync, null);
                // The tag list is rebuilt only when AfterSync has listeners.
                Invoke((NotifyEventHandler)DoRefreshTags, null);
            }
        }

        /// <summary>
        /// Handles the BeforeSynchronize event of the core control.
        /// </summary>
        private void OnBeforeSynchronize()
        {
            if (beforeSync != null)
            {
                Invoke(beforeSync, null);
            }
        }

        /// <summary>
        /// Raises the Locked event and refreshes the tags.
        /// </summary>
        private void OnLocked()
        {
            if (Locked != null)
            {
                Invoke(Locked, null);
                // The tag list is rebuilt only when Locked has listeners.
                Invoke((NotifyEventHandler)DoRefreshTags, null);
            }
        }

        /// <summary>
        /// Raises the Unlocked event and refreshes the tags.
        /// </summary>
        private void OnUnlocked()
        {
            if (Unlocked != null)
            {
                Invoke(Unlocked, null);
                // The tag list is rebuilt only when Unlocked has listeners.
                Invoke((NotifyEventHandler)DoRefreshTags, null);
            }
        }

        /// <summary>
        /// Handles the ActionAdded event of the torlaLin control.
        /// </summary>
        /// <param name="action">The action.</param>
        private void OnActionAdded(IAction action)
        {
            if (ActionAdded != null)
            {
                Invoke(ActionAdded, new object[] { action });
            }
        }

        /// <summary>
        /// Handles the ActionChanged event of the torlaLin control.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="fieldname">The changed field.</param>
        private void OnActionChanged(IAction action, string fieldname)
        {
            if (ActionChanged != null)
            {
                Invoke(ActionChanged, new object[] { action, fieldname });
            }
        }

        /// <summary>
        /// Handles the ActionDeleted event of the torlaLin control.
        /// </summary>
        /// <param name="action">The action.</param>
        private void OnActionDeleted(IAction action)
        {
            if (ActionDeleted != null)
            {
                Invoke(ActionDeleted, new object[] { action });
            }
        }

        /// <summary>
        /// Handles the ActionTemplateAdded event of the torlaLin control.
        /// </summary>
        /// <param name="template">The action template.</param>
        private void OnActionTemplateAdded(IActionTemplate template)
        {
            if (ActionTemplateAdded != null)
            {
                Invoke(ActionTemplateAdded, new object[] { template });
            }
        }

        /// <summary>
        /// Handles the ActionTemplateChanged event of the torlaLin control.
        /// </summary>
        /// <param name="template">The action template.</param>
        /// <param name="fieldname">The changed field.</param>
        private void OnActionTemplateChanged(IActionTemplate template, string fieldname)
        {
            if (actionTemplateChanged != null)
            {
                Invoke(actionTemplateChanged, new object[] { template, fieldname });
            }
        }

        /// <summary>
        /// Handles the ActionTemplateDeleted event of the torlaLin control.
        /// </summary>
        /// <param name="template">The action template.</param>
        private void OnActionTemplateDeleted(IActionTemplate template)
        {
            if (ActionTemplateDeleted != null)
            {
                Invoke(ActionTemplateDeleted, new object[] { template });
            }
        }

        /// <summary>
        /// Handles the UserAdded event of the torlaLin control.
        /// </summary>
        /// <param name="user">The user.</param>
        private void OnUserAdded(IContact user)
        {
            if (UserAdded != null)
            {
                Invoke(UserAdded, new object[] { user });
            }
        }

        /// <summary>
        /// Handles the UserChanged event of the torlaLin control.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="fieldname">The changed field.</param>
        private void OnUserChanged(IContact user, string fieldname)
        {
            if (UserChanged != null)
            {
                Invoke(UserChanged, new object[] { user, fieldname });
            }
        }

        /// <summary>
        /// Handles the UserDeleted event of the torlaLin control.
        /// </summary>
        /// <param name="user">The user.</param>
        private void OnUserDeleted(IContact user)
        {
            if (UserDeleted != null)
            {
                Invoke(UserDeleted, new object[] { user });
            }
        }

        /// <summary>
        /// Handles the UserContactGroupAdded event of the torlaLin control.
        /// </summary>
        /// <param name="contactGroup">The contact group.</param>
        private void OnUserContactGroupAdded(IContactGroup contactGroup)
        {
            if (UserContactGroupAdded != null)
            {
                Invoke(UserContactGroupAdded, new object[] { contactGroup });
            }
        }

        /// <summary>
        /// Handles the UserContactGroupChanged event of the torlaLin control.
        /// </summary>
        /// <param name="contactGroup">The contact group.</param>
        /// <param name="fieldname">The changed field.</param>
        private void OnUserContactGroupChanged(IContactGroup contactGroup, string fieldname)
        {
            if (UserContactGroupChanged != null)
            {
                Invoke(UserContactGroupChanged, new object[] { contactGroup, fieldname });
            }
        }

        /// <summary>
        /// Handles the UserContactGroupDeleted event of the torlaLin control.
        /// </summary>
        /// <param name="contactGroup">The contact group.</param>
        private void OnUserContactGroupDeleted(IContactGroup contactGroup)
        {
            if (UserContactGroupDeleted != null)
            {
                Invoke(UserContactGroupDeleted, new object[] { contactGroup });
            }
        }

        /// <summary>
        /// Handles the ProjectAdded event of the torlaLin control.
        /// </summary>
        /// <param name="project">The project.</param>
        private void OnProjectAdded(IProject project)
        {
            if (ProjectAdded != null)
            {
                Invoke(ProjectAdded, new object[] { project });
            }
        }

        /// <summary>
        /// Handles the ProjectChanged event of the torlaLin control.
        /// </summary>
        /// <param name="project">The project.</param>
        private void OnProjectChanged(IProject project, string fieldname)
        {
            if (ProjectChanged != null)
            {
                Invoke(ProjectChanged, new object[] { project, fieldname });
            }
        }

        /// <summary>
        /// Handles the ProjectDeleted event of the torlaLin control.
        /// </summary>
        /// <param name="project">The project.</param>
        private void OnProjectDeleted(IProject project)
        {
            if (ProjectDeleted != null)
            {
                Invoke(ProjectDeleted, new object[] { project });
            }
        }

        /// <summary>
        /// Handles the Tag Added event of the torlaLin control.
        /// </summary>
        /// <param name="tag">The tag.</param>
        private void OnTagAdded(ITag tag)
        {
            if (ActionTagAdded != null)
            {
                Invoke(ActionTagAdded, new object[] { tag });
            }

            // During a sync the list is left alone; AfterSync rebuilds it through DoRefreshTags.
            if(IsSyncActive == false)
                tagList.Add(tag);
        }

        /// <summary>
        /// Handles the TagChanged event of the torlaLin control.
        /// </summary>
        /// <param name="tag">The tag.</param>
        private void OnTagChanged(ITag tag, string fieldname)
        {
            if (actionTagChanged != null)
            {
                Invoke(actionTagChanged, new object[] { tag, fieldname });
            }
        }

        /// <summary>
        /// Handles the Tag Deleted event of the torlaLin control.
        /// </summary>
        /// <param name="tag">The tag.</param>
        private void OnTagDeleted(ITag tag)
        {
            if (ActionTagDeleted != null)
            {
                Invoke(ActionTagDeleted, new object[] { tag });
            }

            // Same rule as for added tags: no change to the list while a sync is active.
            if(IsSyncActive == false)
                tagList.Remove(tag);
        }

        /// <summary>
        /// Lets the user configure the synchronizer in the GUI thread.
        /// </summary>
        /// <returns><c>true</c> if the synchronisation may go on.</returns>
        private bool ConfigureSynchronizer(ISynchronizer synchronizer, IEnumerable<SynchronisationConflict> conflicts)
        {
            // Called on the sync thread; Invoke blocks it until the user has answered in the GUI
            // thread.
            return (bool)Invoke(new Func<ISynchronizer, IEnumerable<SynchronisationConflict>, bool>(Configure), new object[] { synchronizer, conflicts });
        }

        /// <summary>
        /// The change password callback handler.
        /// </summary>
        private bool ChangePasswordHandler(string synchronizerName)
        {
            // Also called on the sync thread and blocks until the yes/no answer is known.
            return (bool)Invoke(new Func<string, bool>(AskUserToContinue), new object[] { synchronizerName });
        }

        /// <summary>
        /// Raises the filter changed.
        /// </summary>
        private void OnSelectedTodoViewModeChanged()
        {
            if (SelectedTodoViewModeChanged != null)
                Invoke(SelectedTodoViewModeChanged, null);
        }

        public void RefreshList()
        {
            OnSelectedTodoViewModeChanged();
        }

        private void OnSelectedUserViewModeChanged()
        {
            if (SelectedUserViewModeChanged != null)
                BeginInvoke(SelectedUserViewModeChanged, null);
        }

        /// <summary>
        /// Raises the SelectedItemsChanged event.
        /// </summary>
        private void OnSelectedItemsChanged()
        {
            if (SelectedItemsChanged != null)
                SelectedItemsChanged();
        }

        /// <summary>
        /// Saves the data with the default synchronizer.
        /// </summary>
        /// <param name="force">if set to <c>true</c> the data is saved even without changes.</param>
        public void SaveToFile(bool force)
        {
            // Nothing is written while locked. OverwriteExternal writes the in-memory data to the
            // default store.
            if (!IsLocked && (force || Core.HasChanges))
                ExecuteSynchronisation(false, core.GetDefaultSynchronizer(), FavorDirectionType.OverwriteExternal, null, null);
        }

        /// <summary>
        /// Synchronize with the given synchronizer.
        /// </summary>
        /// <param name="configuredSynchronizer">The configured synchronizer.</param>
        public void Sync(ConfiguredSynchronizer configuredSynchronizer)
        {
            // A synchronizer with exactly this name shows a one-time warning before it syncs.
            if (configuredSynchronizer.Name == "Outlook rtm ToDo Tasks")
                ShowWarning(ObvevanWarnings.ShowOutlookMigrateWarning);

            ExecuteSynchronisation(false, configuredSynchronizer, FavorDirectionType.Normal, ConfigureSynchronizer, ChangePasswordHandler);
        }

        private void ShowWarning(ObvevanWarnings warning)
        {
            // The warning is shown only while its bit is set in ShowWarning.
            if ((ManagerCore.Settings.ShowWarning & (uint)warning) > 0)
            {
                if(warning == ObvevanWarnings.ShowOutlookMigrateWarning)
                {
                    // Translation keys are passed, one per line, for the handler to translate.
                    ManagerCoreReportWarning("OutlookMigrateTitle" + Environment.NewLine +
                        "OutlookMigrateText" + Environment.NewLine +
                        "OutlookMigrateBullet_1" + Environment.NewLine +
                        Environment.NewLine +
                        "OutlookMigrateSummery" + Environment.NewLine +
                        "OutlookMigrateBullet_2" + Environment.NewLine +
                        "OutlookMigrateBullet_3" + Environment.NewLine +
                        "OutlookMigrateBullet_4" + Environment.NewLine +
                        "OutlookMigrateBullet_5" + Environment.NewLine +
                        "OutlookMigrateBullet_6");
                    // Clears the lowest bit and keeps the others, for example 0x7 becomes 0x6, so
                    // the warning is not shown again.
                    ManagerCore.Settings.ShowWarning &= 0xFFFFFFFE;
                }
            }
        }

        /// <summary>
        /// Gets the list of available actions.
        /// </summary>
        /// <value>The available actions.</value>
        public IEnumerable<IItemBase> GetFilteredActions()
        {
            if (IsLocked)
                return new List<IItemBase>();
            // When unlocked, selectedActionFilter must be set; the user list below checks for null
            // instead.
            return torlaLin.GetFilteredItems(selectedActionFilter.Filter, textFilter, selectedActionFilter.CurrentSorter);
        }

        public IEnumerable<IItemBase> GetFilteredUsers()
        {
            // Empty when locked or when no user filter is chosen.
            if (IsLocked || selectedUserFilter == null)
                return new List<IItemBase>();
            return torlaLin.GetFilteredItems(selectedUserFilter.Filter, textFilter, selectedUserFilter.CurrentSorter);
        }

        /// <summary>
        /// Runs a synchronisation of the given synchronizer in change-password mode.
        /// </summary>
        public void ChangePassword(ConfiguredSynchronizer synchronizer)
        {
            if (!IsLocked)
            {
                // An unencrypted store holds no password after its last run; when the change is
                // cancelled, it stays unencrypted instead of taking the stored placeholder.
                var encrypted = synchronizer.Password != null;
                if (!ExecuteSynchronisation(true, synchronizer, FavorDirectionType.OverwriteExternal, null, null) && !encrypted)
                    synchronizer.Settings.EnableEncryption = false;
            }
        }

        /// <summary>
        /// Does the refresh tags.
        /// </summary>
        private void DoRefreshTags()
        {
            // While a sync is active the list keeps its state; when locked it ends empty.
            if (!IsSyncActive)
            {
                // Events stay suspended while the list is cleared and refilled, and resume at the
                // end.
                tagList.SuspendEvents();
                tagList.Clear();
                if (!IsLocked)
                {
                    foreach (Tag tag in TorlaLin.GetTags())
                    {
                        tagList.Add(tag);
                    }
                }
                tagList.ResumeEvents();
            }
        }

        /// <summary>
        /// Searches for updates and reports the result in the GUI thread.
        /// </summary>
        /// <param name="reportIfUpToDate">Whether to report when no update is available.</param>
        private void SearchUpdates(bool reportIfUpToDate)
        {
            try
            {
                // Errors from the search are ignored; the GUI is still told that the check
                // finished.
                updater.Search();
            }
            catch
            {
            }

            UpdateCheckDelegate finished = new UpdateCheckDelegate(UpdateCheckFinished);
            Invoke(finished, new object[] { reportIfUpToDate });
        }

        /// <summary>
        /// Starts a background check for available updates.
        /// </summary>
        /// <param name="reportIfUpToDate">Whether to report when no update is available.</param>
        public void CheckForUpdates(bool reportIfUpToDate)
        {
            // The updater is made once; every call searches again and reports.
            if (updater == null)
                updater = new Updater(ManagerCore.Settings);
            ManagerCore.Settings.LastUpdateCheck = DateTime.Now;
            UpdateCheckDelegate search = new UpdateCheckDelegate(SearchUpdates);
            // Runs on a thread-pool thread; SearchUpdates marshals the result to the GUI
            // thread.
            search.BeginInvoke(reportIfUpToDate, null, null);
        }

        /// <summary>
        /// The check at start: reports only a new version, and runs when the update frequency
        /// finds one due since the last check; Manual never checks here.
        /// </summary>
        public void CheckForUpdatesIfDue()
        {
            var frequency = ManagerCore.Settings.UpdateFrequency;
            var last = ManagerCore.Settings.LastUpdateCheck;
            var due = frequency == UpdateFrequencyType.Daily ? last.AddDays(1)
                : frequency == UpdateFrequencyType.Weekly ? last.AddDays(7)
                : frequency == UpdateFrequencyType.Monthly ? last.AddMonths(1) : last;
            if (frequency != UpdateFrequencyType.Manual && due <= DateTime.Now)
                CheckForUpdates(false);
        }

        private delegate void SynchronisationDelegate(bool changePassword, ConfiguredSynchronizer synchronizer, FavorDirectionType externalFavourDirection, Func<ISynchronizer, IEnumerable<SynchronisationConflict>, bool> configureSynchronisation, Func<string, bool> changePasswordFunction);

        private delegate void UpdateCheckDelegate(bool reportIfUpToDate);

        #endregion
    }
}
