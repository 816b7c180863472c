/*
 * Keeps the in-memory item list, records undo and redo history from the list's change events, and
 * synchronizes the items with configured synchronizer add-ins, whose settings live in a static
 * Settings object shared by all instances. The constructor subscribes to the list events and then
 * builds the synchronizer list from Settings; index 0 of that list is the default synchronizer. A
 * change opens or reuses a CommandBatch in the Changing or Adding step and completes it in the
 * matching Changed, Added or Removed step. Synchronize disables change events, reads the external
 * items, pairs them with local items into conflicts, resolves or asks about each conflict and
 * applies it, then re-enables events and clears the history. Reference data is loaded, saved and
 * deleted through the default synchronizer, and Dispose writes the shared settings back to disk.
 */
using Obvevan.Addins.Sdk;
using Obvevan.Core.Addins;
using Obvevan.Core.Handlers;
using Obvevan.Core.Poco;
using Obvevan.Core.Synchronizer;
using System;
using Timer=System.Timers.Timer;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using Action=Obvevan.Core.Poco.Action;
using Tag=Obvevan.Core.Poco.Tag;
using System.Security;
using System.Threading;


namespace Obvevan.Core
{
    /// <summary>
    /// Owns the item list and the synchronizer list. It implements IDisposable so that the shared
    /// settings are written back on Dispose, or from the finalizer when Dispose is never called.
    /// </summary>
    public class ManagerCore : IDisposable
    {
        /// <summary>
        /// References is assigned before Init runs, and the five list handlers are attached before
        /// it as well. Any item added to _Items after construction therefore goes through the tag
        /// and undo logic below.
        /// </summary>
        public ManagerCore()
        {
            References = new List<ReferenceData>();
            // These five handlers are the only place where undo commands are recorded. Adding and
            // Changing run before the list changes; Added, Removed and Changed run after it.
            _Items.ItemAdded += OnAddedItem;
            _Items.ItemRemoved += OnRemovedItem;
            _Items.ItemChanging += OnChangingItem;
            _Items.ItemChanged += OnChangedItem;
            _Items.ItemAdding += OnAddingItem;              
            // Init reads the static Settings, which loads them from disk on first use, and fills
            // _Synchronizers. When nothing usable is stored, it adds a file synchronizer so that
            // index 0 always exists afterwards.
            Init();
        }

        #region fields
        /// <summary>
        /// Cache of reference data entries keyed by DataKey. SetReferenceData empties it on every
        /// call.
        /// </summary>
        private readonly IList<ReferenceData> References;
        /// <summary>
        /// The list's IsChangeEventsEnabled flag decides whether the handlers record undo commands.
        /// Synchronize turns it off for the whole run.
        /// </summary>
        private readonly IObservableList<IItemBase> _Items = new ObservableList<IItemBase>();
        /// <summary>
        /// The last element of _Undos is the most recent batch and may still be open. _Redos
        /// receives batches that were undone, also with the most recent one last.
        /// </summary>
        private readonly IObservableList<CommandBatch> _Undos = new ObservableList<CommandBatch>();
        private readonly IObservableList<CommandBatch> _Redos = new ObservableList<CommandBatch>();
        private readonly IList<LogMessage> _Messages = new List<LogMessage>();
        private AddinManager<ISynchronizer, SynchronizerSettings> _AddinManager;
        /// <summary>
        /// Static, so every ManagerCore instance reads and saves the same settings. It stays null
        /// until LoadSettings runs, and Dispose writes settings only when it is not null.
        /// </summary>
        private static Settings _Settings;
        /// <summary>
        /// Position 0 holds the default synchronizer. RemoveSynchronizer refuses to remove it, and
        /// GetDefaultSynchronizer, CustomSynchronizers and Synchronize all rely on that position.
        /// </summary>
        private List<ConfiguredSynchronizer> _Synchronizers;
        private bool _HasChanges;
        /// <summary>
        /// True only while Undo or Redo replays a batch. During that time GetCurrentUndoChange
        /// hands out a detached batch, so the replayed changes are neither pushed onto _Undos nor
        /// allowed to clear _Redos.
        /// </summary>
        private bool _IsUndoing;
        /// <summary>
        /// Backing delegates for the internal and public events. Each one is changed only through a
        /// compare-and-swap loop and is checked for null before it is invoked.
        /// </summary>
        private ItemAction _OnAddedItem;
        private ItemAction _OnRemovedItem;
        private ItemPredicate _OnAddingItem;
        private ItemBaseChangeEventHandler<IItemBase> _OnChangedItem;
        private NotifyEventHandler _OnHasChangesChanged;
        private NotifyEventHandler _OnHasUndoChanged;
        private NotifyEventHandler _OnBeforeSync;
        private NotifyEventHandler _OnAfterSync;
        private LogMessageEventHandler _OnLog;
        /// <summary>
        /// Static because LoadSettings is static and can report a warning before any instance
        /// exists.
        /// </summary>
        private static NotifyEventHandler<string> _OnReportWarning;
        private bool _IsSyncActive;
        #endregion fields        

        /// <summary>
        /// for auto-save
        /// </summary>
        ~ManagerCore()
        {
            // Dispose calls GC.SuppressFinalize, so an explicit Dispose prevents this second save;
            // without one, the finalizer still saves settings that were loaded.
            Dispose();
        }

        /// <summary>
        /// Created on the first access and reused after that. Init calls it to look up add-ins by
        /// name.
        /// </summary>
        public AddinManager<ISynchronizer, SynchronizerSettings> AddinManager => _AddinManager ?? (_AddinManager = new AddinManager<ISynchronizer, SynchronizerSettings>());


        /// <summary>
        /// Exposes the observable list itself, not a copy, so Add and Remove calls made through
        /// this property fire the handlers below.
        /// </summary>
        public IList<IItemBase> Items => _Items;


        /// <summary>
        /// Log fills this list, and it is never trimmed.
        /// </summary>
        public IEnumerable<LogMessage> Messages => _Messages;


        [XmlIgnore]
        public bool IsSyncActive => _IsSyncActive;

        private void SetIsSyncActive(bool value)
        {
            _IsSyncActive = value;
        }

        public IEnumerable<ConfiguredSynchronizer> Synchronizers => _Synchronizers;

        /// <summary>
        /// The default synchronizer is captured when the getter runs and compared by reference.
        /// Because Where is deferred, the filter is applied to the list as it stands at the time of
        /// enumeration.
        /// </summary>
        public IEnumerable<ConfiguredSynchronizer> CustomSynchronizers
        {
            get
            {
                var defaultSync = GetDefaultSynchronizer();
                return _Synchronizers.Where(s => s != defaultSync);
            }
        }

        /// <summary>
        /// The first access loads the settings from disk; every later access returns the same
        /// static object.
        /// </summary>
        public static Settings Settings
        {
            get
            {
                if (_Settings == null)
                    LoadSettings();
                return _Settings;
            }
        }

        #region Undo/Redo
        /// <summary>
        /// Callers should check this before calling Undo, because Undo calls Last on _Undos, which
        /// throws on an empty list.
        /// </summary>
        public bool IsUndoPossible => _Undos.Count > 0;


        public bool IsRedoPossible => _Redos.Count > 0;


        /// <summary>
        /// Moves the newest batch from the undo list to the redo list and reverts it.
        /// HasUndoChanged fires afterwards so that bound commands can refresh.
        /// </summary>
        public void Undo()
        {
            // Set before redo.Undo runs. The list events raised while reverting then get a batch
            // that is never stored, so reverting does not create history of its own.
            _IsUndoing = true;
            // This is the newest batch, which may be one that GetCurrentUndoChange left open.
            var redo = _Undos.Last();
            _Undos.Remove(redo);
            _Redos.Add(redo);
            redo.Undo();
            _IsUndoing = false;
            _OnHasUndoChanged?.Invoke();
        }


        /// <summary>
        /// Mirror of Undo: takes the newest redo batch, puts it back on the undo list and reapplies
        /// it. _IsUndoing again keeps the replayed events out of the history.
        /// </summary>
        public void Redo()
        {
            _IsUndoing = true;
            var undo = _Redos.Last();
            _Redos.Remove(undo);
            _Undos.Add(undo);
            undo.Redo();
            _IsUndoing = false;
            _OnHasUndoChanged?.Invoke();
        }

        /// <summary>
        /// Synchronize calls this in its finally block, so no undo or redo survives a
        /// synchronization run, whether it succeeds or fails.
        /// </summary>
        internal void ResetHistory()
        {
            _Undos.Clear();
            _Redos.Clear();
            _OnHasUndoChanged?.Invoke();
        }
        #endregion Undo/Redo

        #region events
        /// <summary>
        /// Compare-and-swap loop: combine the handler with the delegate that was read, and store
        /// the result only if the field still holds that delegate. If another thread replaced it in
        /// the meantime, CompareExchange returns the newer value and the loop retries with it.
        /// Every add and remove accessor below follows this pattern.
        /// </summary>
        internal void AddItemAddedHandler(ItemAction handler)
        {
            ItemAction initialHandler, currentHandler = _OnAddedItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemAction)Delegate.Combine(initialHandler, handler);
                // CompareExchange returns the value the field held before the call. That value
                // equals initialHandler exactly when the swap took effect, which is the exit
                // condition of the loop.
                currentHandler = Interlocked.CompareExchange(ref _OnAddedItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        /// <summary>
        /// Delegate.Remove returns null once the last handler is gone, so the field falls back to
        /// null, which the invocation sites check for.
        /// </summary>
        internal void RemoveItemAddedHandler(ItemAction handler)
        {
            ItemAction initialHandler, currentHandler = _OnAddedItem;
            do
            {
                initialHandler = currentHandler;
                // Removing a handler that was never added leaves the delegate unchanged, and the
                // swap still succeeds.
                var newHandler = (ItemAction)Delegate.Remove(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnAddedItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        internal void AddItemRemovedHandler(ItemAction handler)
        {
            ItemAction initialHandler, currentHandler = _OnRemovedItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemAction)Delegate.Combine(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnRemovedItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        internal void RemoveItemRemovedHandler(ItemAction handler)
        {
            ItemAction initialHandler, currentHandler = _OnRemovedItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemAction)Delegate.Remove(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnRemovedItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        /// <summary>
        /// Predicates registered here are combined into one multicast delegate. When it is invoked
        /// in OnAddingItem, only the return value of the last registered predicate counts.
        /// </summary>
        internal void AddItemAddingHandler(ItemPredicate handler)
        {
            ItemPredicate initialHandler, currentHandler = _OnAddingItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemPredicate)Delegate.Combine(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnAddingItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        internal void RemoveItemAddingHandler(ItemPredicate handler)
        {
            ItemPredicate initialHandler, currentHandler = _OnAddingItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemPredicate)Delegate.Remove(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnAddingItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        internal void AddItemBaseChangeHandler(ItemBaseChangeEventHandler<IItemBase> handler)
        {
            ItemBaseChangeEventHandler<IItemBase> initialHandler, currentHandler = _OnChangedItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemBaseChangeEventHandler<IItemBase>)Delegate.Combine(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnChangedItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        internal void RemoveItemBaseChangeHandler(ItemBaseChangeEventHandler<IItemBase> handler)
        {
            ItemBaseChangeEventHandler<IItemBase> initialHandler, currentHandler = _OnChangedItem;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (ItemBaseChangeEventHandler<IItemBase>)Delegate.Remove(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnChangedItem, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        /// <summary>
        /// Raised by the HasChanges setter, and only when the flag actually changes value.
        /// </summary>
        public event NotifyEventHandler HasChangesChanged
        {
            add
            {
                NotifyEventHandler initialHandler, currentHandler = _OnHasChangesChanged;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnHasChangesChanged, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
            remove
            {
                NotifyEventHandler initialHandler, currentHandler = _OnHasChangesChanged;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnHasChangesChanged, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
        }

        /// <summary>
        /// Raised whenever history is pushed, moved or cleared: by Undo, Redo, ResetHistory, and by
        /// GetCurrentUndoChange when it stores a new batch.
        /// </summary>
        public event NotifyEventHandler HasUndoChanged
        {
            add
            {
                NotifyEventHandler initialHandler, currentHandler = _OnHasUndoChanged;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnHasUndoChanged, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
            remove
            {
                NotifyEventHandler initialHandler, currentHandler = _OnHasUndoChanged;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnHasUndoChanged, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
        }

        /// <summary>
        /// Raised through OnBeforeSync once change events are already disabled for the run, and
        /// before the add-in instance is created.
        /// </summary>
        public event NotifyEventHandler BeforeSync
        {
            add
            {
                NotifyEventHandler initialHandler, currentHandler = _OnBeforeSync;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnBeforeSync, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
            remove
            {
                NotifyEventHandler initialHandler, currentHandler = _OnBeforeSync;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnBeforeSync, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
        }

        public event NotifyEventHandler AfterSync
        {
            add
            {
                NotifyEventHandler initialHandler, currentHandler = _OnAfterSync;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnAfterSync, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
            remove
            {
                NotifyEventHandler initialHandler, currentHandler = _OnAfterSync;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnAfterSync, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
        }

        /// <summary>
        /// Log handlers receive each LogMessage after it has been stored in _Messages.
        /// </summary>
        internal void AddLogMessageHandler(LogMessageEventHandler handler)
        {
            LogMessageEventHandler initialHandler, currentHandler = _OnLog;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (LogMessageEventHandler)Delegate.Combine(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnLog, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        internal void RemoveLogMessageHandler(LogMessageEventHandler handler)
        {
            LogMessageEventHandler initialHandler, currentHandler = _OnLog;
            do
            {
                initialHandler = currentHandler;
                var newHandler = (LogMessageEventHandler)Delegate.Remove(initialHandler, handler);
                currentHandler = Interlocked.CompareExchange(ref _OnLog, newHandler, initialHandler);
            } while (currentHandler != initialHandler);
        }

        /// <summary>
        /// Report any warnings that can be usefull for the user.
        /// </summary>
        public static event NotifyEventHandler<string> ReportWarning
        {
            // Same compare-and-swap pattern, but on a static field, so a subscription applies to
            // every instance and stays in place until it is removed.
            add
            {
                NotifyEventHandler<string> initialHandler, currentHandler = _OnReportWarning;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler<string>)Delegate.Combine(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnReportWarning, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
            remove
            {
                NotifyEventHandler<string> initialHandler, currentHandler = _OnReportWarning;
                do
                {
                    initialHandler = currentHandler;
                    var newHandler = (NotifyEventHandler<string>)Delegate.Remove(initialHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _OnReportWarning, newHandler, initialHandler);
                } while (currentHandler != initialHandler);
            }
        }
        #endregion events

        #region internal event handlers
        /// <summary>
        /// Records the value before a change, but only while change events are enabled. Fieldname
        /// must name a public property of sender, or of e.Item for ChildChanged, otherwise GetProperty
        /// returns null and GetValue throws.
        /// </summary>
        private void OnChangingItem(IItemBase sender, ItemChangeArgs e)
        {
            if (_Items.IsChangeEventsEnabled)
            {
                // Returns the newest batch if it is not yet completed, otherwise a new one.
                // OnChangedItem completes that same batch after the change.
                var undoChange = GetCurrentUndoChange();
                undoChange.Begin();
                switch (e.ChangeEventType)
                {
                    // The value read here is the child collection as it is before the change,
                    // paired with the child that is about to be added. OnAddedItem records the
                    // top-level list in the same PrimaryCommand form.
                    case ChangeEventType.ChildAdded:
                        var value = sender.GetType().GetProperty(e.Fieldname).GetValue(sender, null);
                        undoChange.Add(new PrimaryCommand(value, e.Item));
                        break;
                    // The mirror case for removal uses SecondaryCommand, the same form
                    // OnRemovedItem records for the top-level list.
                    case ChangeEventType.ChildRemoved:
                        var oldValue = sender.GetType().GetProperty(e.Fieldname).GetValue(sender, null);
                        undoChange.Add(new SecondaryCommand(oldValue, e.Item));
                        break;
                    case ChangeEventType.ChildChanged:
                        // For a child change, the property is read from the child e.Item rather
                        // than from sender, so Fieldname has to name a property of the child.
                        var childValue = e.Item.GetType().GetProperty(e.Fieldname).GetValue(e.Item, null);
                        undoChange.Add(new PropertyChange(e.Item, e.Fieldname, childValue));
                        break;
                    default:
                        //ItemBase or ObservableList where not the parent set but another child
                        var currentValue = sender.GetType().GetProperty(e.Fieldname).GetValue(sender, null);
                        undoChange.Add(new PropertyChange(sender, e.Fieldname, currentValue));
                        break;
                }
            }
        }

        /// <summary>
        /// Closes the change that OnChangingItem opened. The batch is looked up only while events
        /// are enabled, so a change made during synchronization is not recorded.
        /// </summary>
        private void OnChangedItem(IItemBase sender, ItemChangeArgs e)
        {
            // When events are disabled, undoChange stays null and nothing is completed.
            CommandBatch undoChange = null;
            if (_Items.IsChangeEventsEnabled)
            {
                undoChange = GetCurrentUndoChange();
            }
            // Handlers receive only the sender and the field name, not the old or new value.
            if (_OnChangedItem!=null)
                _OnChangedItem(sender, e.Fieldname);
            if (undoChange!=null)
                undoChange.Complete();
            // Set even when change events are disabled, so edits applied by a synchronization run
            // still mark the data as changed until the finally block of Synchronize decides
            // otherwise.
            HasChanges = true;
        }

        /// <summary>
        /// Runs after an item has entered the top-level list: records the addition, marks the item
        /// valid, notifies handlers and completes the batch.
        /// </summary>
        private void OnAddedItem(IItemBase item)
        {
            CommandBatch undoChange = null;
            if (_Items.IsChangeEventsEnabled)
            {
                undoChange = GetCurrentUndoChange();
                // PrimaryCommand pairs the list with the item, the same form OnChangingItem uses
                // for a child addition.
                undoChange.Add(new PrimaryCommand(_Items, item));
            }
            // Set whether or not events are enabled, so items that arrive through a
            // synchronization run are also marked valid.
            item.ValidEntry = true;
            if (_OnAddedItem!=null)
                _OnAddedItem(item);
            if (undoChange!=null)
                undoChange.Complete();            
            HasChanges = true;
        }

        /// <summary>
        /// Runs before an item enters the list. Every tag on a tagged item that is not yet
        /// ValidEntry is replaced by the existing tag with the same title, or by a newly added one.
        /// AddTag re-enters this handler for the new tag, with that tag's own parent tags.
        /// </summary>
        private bool OnAddingItem(IItemBase item)
        {
            // Items that are not ITaggedItem skip tag resolution and go straight to the validity
            // flag and the predicate.
            var tItem = item as ITaggedItem;
            if (tItem!=null)
            {
                // An index loop is used because each slot may be replaced by a different tag
                // instance while the list is being walked.
                for (int i = 0; i < tItem.Tags.Count; i++)
                {
                    var tag = tItem.Tags[i];
                    if (!tag.ValidEntry)
                    {
                        // Example: a tag titled "work" that is not yet ValidEntry is swapped for
                        // the stored "work" tag if one exists. If none exists, a new tag with the
                        // same parents and color is added to the list first and then put in this
                        // slot.
                        var newTag = GetTag(tag.Title) ?? AddTag(tag.Title, tag.Tags, tag.Color);
                        tItem.Tags[i] = newTag;
                    }
                }
            }
            // The item is marked valid even if the predicate below rejects it.
            if (!item.ValidEntry)
                item.ValidEntry = true;
            // With several registered predicates, only the last one decides. With none registered,
            // every item is accepted.
            if (_OnAddingItem!=null)
                return _OnAddingItem(item);
            return true;
        }

        /// <summary>
        /// Runs after an item has left the list. It records the removal, detaches a removed tag
        /// from the parent lists of the remaining tags, then notifies handlers and completes the
        /// batch.
        /// </summary>
        private void OnRemovedItem(IItemBase item)
        {
            ITag tItem;
            CommandBatch undoChange = null;
            if (_Items.IsChangeEventsEnabled)
            {
                undoChange = GetCurrentUndoChange();
                undoChange.Add(new SecondaryCommand(_Items, item));
            }
            // The block is entered for any tag, even with no handler registered, because tag
            // clean-up has to happen regardless of subscribers.
            if (_OnRemovedItem!=null || item is ITag)
            {
                // GetTags reads the list after the removal. Only tags are cleaned up here; tagged
                // items that are not tags keep their reference to the removed tag.
                tItem = item as ITag;
                if (tItem!=null)                
                    foreach(var parent in GetTags())
                        parent.Tags.Remove(tItem);                
                _OnRemovedItem?.Invoke(item);
            }
            if (undoChange!=null)
                undoChange.Complete();            
            HasChanges = true;
        }
        #endregion internal event handlers

        /// <summary>
        /// Lets one user change produce exactly one batch: the Changing or Adding step finds no
        /// open batch and creates one, and the following Changed, Added or Removed step finds that
        /// batch still open and completes it.
        /// </summary>
        private CommandBatch GetCurrentUndoChange()
        {
            //if change is not completed, don't create a new change
            if (_Undos.Count > 0)
            {
                // An open batch is reused even while _IsUndoing is set, because the check comes
                // before the _IsUndoing branch.
                var prevChange = _Undos[_Undos.Count - 1];
                if (!prevChange.IsCompleted())
                    return _Undos[_Undos.Count - 1];
            }
            // Created on every call that finds no open batch. During Undo or Redo it is returned
            // without being stored, so whatever is recorded into it is discarded.
            var undoChange = new CommandBatch();
            // A new edit pushes its batch and empties the redo list. Example: after one Undo,
            // _Redos holds 1 batch; the next edit leaves _Redos with 0 and _Undos with one more.
            if (!_IsUndoing)
            {
                _Undos.Add(undoChange);
                _Redos.Clear();
                if (_OnHasUndoChanged!=null)
                    _OnHasUndoChanged();
            }
            return undoChange;
        }

        /// <summary>
        /// marks the synchronisation as active
        /// </summary>
        private void OnBeforeSync()
        {
            // IsSyncActive is already true when BeforeSync handlers run, and it becomes false
            // again before AfterSync handlers run.
            SetIsSyncActive(true);
            if (_OnBeforeSync != null)
                _OnBeforeSync();
        }

        /// <summary>
        /// marks the synchronisation as finished
        /// </summary>
        private void OnAfterSync()
        {
            SetIsSyncActive(false);
            if (_OnAfterSync != null)
                _OnAfterSync();
        }

        /// <summary>
        /// synchronizes the items with the given synchronizer
        /// </summary>
        /// <param name="password">Password (null to use the default password).</param>
        /// <param name="configuredSynchronizer">synchronizer to synchronize with</param>
        /// <param name="favorDirection">normal: ask user for each difference; overwrite local: update all  local; overwrite anther: update external</param>
        /// <param name="configureSynchronisation">Returns false to cancel</param>
        /// <param name="continueHandler">Some synchoronizer need data from another source</param>
        /// <param name="progressWindow">to report progress</param>
        public void Synchronize(SecureString password, ConfiguredSynchronizer configuredSynchronizer, FavorDirectionType favorDirection,
            Func<ISynchronizer, IEnumerable<SynchronisationConflict>, bool> configureSynchronisation, Func<string, bool> continueHandler,
            IProgressWindow progressWindow)
        {
            // The window is told to expect 7 sections. Each ReportProgressSection call names a
            // section and gives the number of steps in it.
            progressWindow.ReportSectionCount(7);
            progressWindow.ReportProgressSection("Synchronisation", 1);
            progressWindow.ReportProgress(1);

            // Reference comparison with index 0. A run against the default synchronizer skips the
            // baseline clone files and is the only kind of run that clears HasChanges.
            var isManagerSync = configuredSynchronizer == GetDefaultSynchronizer();
            var isCompleted = false;
            try
            {
                // Disabled before anything is read, so items added, changed or removed while
                // conflicts are applied produce no undo commands. The finally block enables the
                // events again.
                DisableChangeEvents();
                OnBeforeSync();
                // A fresh add-in instance is created for each run and is configured from the
                // stored settings below.
                var managerCoreSync = configuredSynchronizer.Synchronizer.CreateAddin();
                var supportedDirection = managerCoreSync.SupportedSyncDirection;
                //check SyncDirection 
                if (supportedDirection != SynchronizerDirectionType.Both)
                {
                    // A synchronizer limited to one direction accepts only that direction or Both.
                    // For example, supported Import with configured Export throws, and supported
                    // Import with configured Both runs as Import. When the synchronizer supports
                    // Both, the configured direction governs.
                    if (configuredSynchronizer.Settings.SyncDirection != SynchronizerDirectionType.Both && supportedDirection != configuredSynchronizer.Settings.SyncDirection)
                        throw new ObvevanException(/*No synchronization direction is configured. Please add one in the Options.*/ "Keine Synchronisationsrichtung konfiguriert. Setzen Sie eine im Einstellungsdialog.");
                }
                else
                    supportedDirection = configuredSynchronizer.Settings.SyncDirection;

                progressWindow.ReportProgressSection("Configure", 2);
                progressWindow.ReportProgress(1);
                // Configure has to come before StartSynchronisation. continueHandler is passed to
                // the add-in for whatever extra input it needs.
                managerCoreSync.Configure(configuredSynchronizer.Settings, continueHandler);
                // The first argument is false only in OverwriteExternal mode, and the same value
                // is passed to the reference-data start.
                managerCoreSync.StartSynchronisation(favorDirection != FavorDirectionType.OverwriteExternal, password);
                var referenceDataSynchronizer = managerCoreSync as IReferenceDataSynchronizer;
                // Reference-data synchronization runs only when the add-in also implements
                // IReferenceDataSynchronizer; otherwise this call and the matching stop are
                // skipped.
                referenceDataSynchronizer?.StartReferenceDataSynchronisation(favorDirection != FavorDirectionType.OverwriteExternal, password);

                progressWindow.ReportProgress(2);

                progressWindow.ReportProgressSection("Reading Data", 2);
                progressWindow.ReportProgress(1);
                // The add-in receives the current local items and whether it is the default
                // synchronizer.
                var extItems = managerCoreSync.ReadItems(Items, isManagerSync);
                // The cast throws if any external item is not an ItemBase. The copy is a new list,
                // and GetConflicts removes matched entries from it.
                var extItemsB = extItems.Cast<ItemBase>().ToList();
                progressWindow.ReportProgress(2);
                // The analyze section is sized by the larger of the local and external counts, for
                // example 120 local and 150 external items give 150 steps.
                progressWindow.ReportProgressSection("Analyze", Math.Max(_Items.Count, extItemsB.Count));
                var differences = new List<SynchronisationConflict>();
                // Every local item with no match or with different values, and every unmatched
                // external item, becomes one conflict.
                differences.AddRange(GetConflicts(extItemsB, supportedDirection, isManagerSync, progressWindow, managerCoreSync.IgnoreMissingDeleted));
                var hasDifferences = differences.Count > 0;

                bool isOverwriteLocal = favorDirection == FavorDirectionType.OverwriteLocal;
                var isCancel = false;
                var updatedExtData = true;
                if (hasDifferences)
                {
                    // Once there are differences, the baseline clone is rewritten only if the
                    // Normal-mode check below sets this back to true. OverwriteLocal and
                    // OverwriteExternal runs with differences, and Normal runs where every
                    // difference was removed automatically, leave it false.
                    updatedExtData = false;
                    //automatic resolve differences
                    IEnumerable<IItemBase> localOld = null;
                    // The last saved clone serves as the common baseline for a three-way
                    // comparison. It is loaded only for Normal runs against a non-default
                    // synchronizer and is null in every other case.
                    if (favorDirection == FavorDirectionType.Normal && !isManagerSync)
                        localOld = LoadManagerClones(password, configuredSynchronizer.Id);
                    // Sets a direction on each conflict and removes the ones that end up Disabled,
                    // so differences can shrink here, possibly to zero.
                    AutomaticCompareConflict(differences, favorDirection, localOld, supportedDirection, managerCoreSync);

                    if (differences.Count > 0)
                    {
                        progressWindow.ReportProgressSection("Manual", 1);
                        // The user is asked only when a callback exists, unless SkipOnNoConflict
                        // is set and every remaining conflict already has UpdateLocal or
                        // UpdateExternal. Example: SkipOnNoConflict true with 3 conflicts, all
                        // UpdateLocal, skips the dialog and applies them directly.
                        if (configureSynchronisation != null && !(configuredSynchronizer.Settings.SkipOnNoConflict && !differences.Any(IsUndecided)))
                        {
                            progressWindow.ReportUserInput();
                            isCancel = !configureSynchronisation(managerCoreSync, differences);
                        }
                        if (!isCancel)
                        {
                            progressWindow.ReportProgressSection("Apply", differences.Count);
                            // Conflicts left as Unknown or Ignore after the user step are passed
                            // over by ApplyConflicts.
                            ApplyConflicts(managerCoreSync, differences, supportedDirection, isManagerSync, progressWindow);
                        }
                        // In Normal mode the baseline is rewritten only if every remaining
                        // conflict got a direction other than Unknown and Ignore.
                        // When there were no differences, updatedExtData stays true.
                        if (favorDirection == FavorDirectionType.Normal && !isCancel)
                            updatedExtData = differences.All(HasConflictType);
                    }
                }

                progressWindow.ReportProgressSection("Finish", 2);
                progressWindow.ReportProgress(1);
                // The flag is true when nothing differed (except in OverwriteExternal mode, which
                // writes even an empty store), in OverwriteLocal mode, or on cancel. The same value
                // goes to the reference-data stop.
                var isAbort = (!hasDifferences && favorDirection != FavorDirectionType.OverwriteExternal) || isOverwriteLocal || isCancel;
                // Both stop calls get the same flag, so the item store and the reference data are
                // finished the same way.
                managerCoreSync.StopSynchronisation(isAbort);
                referenceDataSynchronizer?.StopReferenceDataSynchronisation(isAbort);

                // The baseline always holds the local items as they are after the run, which the
                // next Normal run compares against.
                if (updatedExtData && !isManagerSync)
                    SaveManagerClones(password, configuredSynchronizer.Id, Items); //save corrected clone data
                progressWindow.ReportProgress(2);
                isCompleted = true;
            }
            finally
            {
                // Only a default-synchronizer run that completed clears HasChanges; a run that
                // throws, as a store that cannot be written, and other runs leave pending changes
                // flagged. The history is reset even when the run throws.
                if (isManagerSync && isCompleted)
                    HasChanges = false;
                EnableChangeEvents();
                ResetHistory();
                OnAfterSync();
            }
        }

        internal void EnableChangeEvents()
        {
            _Items.IsChangeEventsEnabled = true;
        }

        internal void DisableChangeEvents()
        {
            _Items.IsChangeEventsEnabled = false;
        }

        //check for existing clon data
        private IEnumerable<IItemBase> LoadManagerClones(SecureString password, Guid id)
        {
            // Reads the baseline clone file for a synchronizer id with an encrypted, import-only
            // file synchronizer. It returns null when the file is missing or cannot be read.
            Synchronizer.FileSynchronizer synch;
            FileSynchronizerSettings setting;
            // One clone file per configured synchronizer, named by its Guid, in the folder that
            // PathEx resolves.
            var filename = PathEx.GetFullPath(id + ".wmdb");
            if (File.Exists(filename))
            {
                try
                {
                    synch = new Synchronizer.FileSynchronizer();
                    setting = new FileSynchronizerSettings(string.Empty, id)
                    {
                        CreateFileBackup = false,
                        FileName = filename,
                        EnableEncryption = true,
                        SyncDirection = SynchronizerDirectionType.Import
                    };
                    // A null password falls back to the helper's default password, matching the
                    // fallback in SaveManagerClones, so files written there can be read here.
                    if (password == null)
                        password = StreamSynchronizerHelper.GetDefaultPassword();
                    synch.Configure(setting, null);
                    synch.StartSynchronisation(true, password);
                    // Reads into an empty local list, so the result contains only what the file
                    // holds.
                    var ret = synch.ReadItems(new List<IItemBase>(), true);
                    synch.StopSynchronisation(true);
                    return ret;
                }
                catch (Exception ex)
                {
                    // A file that cannot be read is logged and deleted, and the caller receives
                    // null, so the next comparison runs without a baseline.
                    Log(LogMessageType.Error, ex.ToString());
                    DeleteManagerClones(id);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes every given item into the encrypted clone file, configured for export and without
        /// a file backup. Any failure is logged and the file is deleted, so an incomplete baseline
        /// is not read later.
        /// </summary>
        private void SaveManagerClones(SecureString password, Guid id, IEnumerable<IItemBase> items)
        {
            try
            {
                var filename = PathEx.GetFullPath(id + ".wmdb");
                var synch = new Synchronizer.FileSynchronizer();
                var setting = new FileSynchronizerSettings(string.Empty, id)
                {
                    CreateFileBackup = false,
                    FileName = filename,
                    EnableEncryption = true,
                    SyncDirection = SynchronizerDirectionType.Export
                };
                if (password == null)
                    password = StreamSynchronizerHelper.GetDefaultPassword();
                synch.Configure(setting, null);
                // The first argument is false here, the opposite of the read path in
                // LoadManagerClones.
                synch.StartSynchronisation(false, password);
                foreach (var item in items)
                    synch.AddItem(item);
                synch.StopSynchronisation(false);
            }
            catch (Exception ex)
            {
                Log(LogMessageType.Error, ex.ToString());
                // Deleted even when the failure happened before anything was written.
                DeleteManagerClones(id);
            }
        }

        /// <summary>
        /// Public and static so that callers can discard the baseline of a synchronizer, for
        /// example when it is removed. Does nothing when the file does not exist.
        /// </summary>
        public static void DeleteManagerClones(Guid id)
        {
            //delete old data            
            var filename = PathEx.GetFullPath(id + ".wmdb");
            if (File.Exists(filename))
                File.Delete(filename);
        }

        /// <summary>
        /// Runs each conflict's decided direction through one of six conflict methods, chosen by
        /// which side lacks the item.
        /// </summary>
        private static void ApplyConflicts(ISynchronizer synchroninzer, IList<SynchronisationConflict> conflicts,
            SynchronizerDirectionType supportedDirection, bool isManagerSync, IProgressWindow progressWindow)
        {
            for (var b = 0; b < conflicts.Count; b++)
            {
                var conflict = conflicts[b];
                // Unknown, Ignore and every other direction fall through the switch, so those
                // conflicts are left untouched.
                switch (conflict.Direction)
                {
                    case SynchronisationDirection.UpdateLocal:
                        // UpdateLocal is carried out unless the synchronizer is export-only.
                        // Example: LocalMissing with UpdateLocal calls AcceptExternalAddition;
                        // ExternalMissing with UpdateLocal calls AcceptLocalDeletion.
                        if (supportedDirection != SynchronizerDirectionType.Export)
                        {
                            if (conflict.LocalMissing)
                                conflict.AcceptExternalAddition(synchroninzer, isManagerSync);
                            else if (conflict.ExternalMissing)
                                conflict.AcceptLocalDeletion(synchroninzer, isManagerSync);
                            else
                                conflict.ReplaceLocalWithExternal(synchroninzer, isManagerSync);
                        }
                        break;
                    case SynchronisationDirection.UpdateExternal:
                        // UpdateExternal is carried out unless the synchronizer is import-only. A
                        // missing local item pushes a deletion outward, and a missing external
                        // item pushes an addition.
                        if (supportedDirection != SynchronizerDirectionType.Import)
                        {
                            if (conflict.LocalMissing)
                                conflict.PushExternalDeletion(synchroninzer, isManagerSync);
                            else if (conflict.ExternalMissing)
                                conflict.PushLocalAddition(synchroninzer, isManagerSync);
                            else
                                conflict.PushUpdate(synchroninzer, isManagerSync);
                        }
                        break;
                }
                // Reports the index of the conflict just handled, within the Apply section sized
                // to the conflict count.
                progressWindow.ReportProgress(b);
            }
        }

        /// <summary>
        /// use pattern selected setting
        /// </summary>
        private static void AutomaticCompareConflict(IList<SynchronisationConflict> differences, FavorDirectionType favorDirection, IEnumerable<IItemBase> localOld, SynchronizerDirectionType supportedDirection, ISynchronizer managerCoreSync)
        {
            // Decides a direction for each conflict from the favor mode, the baseline and the
            // supported direction. Conflicts that end up Disabled are removed from the list in
            // place.
            for (var b = 0; b < differences.Count; b++)
            {
                var conflict = differences[b];
                // Stays null without a baseline or when the item is not in it. Both sides are then
                // compared against null.
                ItemBase oldItem = null;
                if (localOld != null)
                {
                    var oldconflicts = localOld.Where(n => n.Guid == conflict.Guid);
                    oldItem = oldconflicts.FirstOrDefault() as ItemBase;
                }

                //build possible changes set
                var lItems = conflict.LocalItem != null ? ((ItemBase)conflict.LocalItem).GetDifferences(oldItem) : new List<PropertyBinding>();
                // A side with no item counts as unchanged because its difference list is empty.
                var eItems = conflict.ExternalItem != null ? ((ItemBase)conflict.ExternalItem).GetDifferences(oldItem) : new List<PropertyBinding>();

                //only keep properties listed in the conflict
                AllowOnly(lItems, conflict.GetDifferenceEntries());
                AllowOnly(eItems, conflict.GetDifferenceEntries());

                // Changed here means different from the baseline in at least one field that the
                // conflict lists.
                var changedL = (lItems.Count > 0);
                var changedE = (eItems.Count > 0);
                // The two overwrite modes ignore the baseline and favor one side for every
                // conflict.
                switch (favorDirection)
                {
                    case FavorDirectionType.OverwriteExternal:
                        PreferLocal(conflict, supportedDirection);
                        break;
                    case FavorDirectionType.OverwriteLocal:
                        PreferExternal(conflict, supportedDirection);
                        break;
                    case FavorDirectionType.Normal:
                        // In Normal mode, if the local item is missing, the local side wins when
                        // the external item is marked deleted, or when the item exists externally
                        // and was in the baseline, so it was deleted locally. Otherwise it counts
                        // as new externally and the external side wins. ExternalMissing mirrors
                        // this.
                        if (conflict.LocalMissing)
                            if (conflict.IsExternalDeleted())
                                PreferLocal(conflict, supportedDirection);
                            else if (conflict.LocalItem == null && conflict.ExternalItem != null && oldItem != null)
                                PreferLocal(conflict, supportedDirection);
                            else
                                PreferExternal(conflict, supportedDirection);
                        else if (conflict.ExternalMissing)
                            if (conflict.IsLocalDeleted())
                                PreferExternal(conflict, supportedDirection);
                            else if (conflict.ExternalItem == null && conflict.LocalItem != null && oldItem != null)
                                PreferExternal(conflict, supportedDirection);
                            else
                                PreferLocal(conflict, supportedDirection);
                        else if (changedL && !changedE)
                            PreferLocal(conflict, supportedDirection);
                        else if (!changedL && changedE)
                            PreferExternal(conflict, supportedDirection);
                        else if (supportedDirection == SynchronizerDirectionType.Export)
                            conflict.Direction = SynchronisationDirection.UpdateExternal;
                        else if (supportedDirection == SynchronizerDirectionType.Import)
                            conflict.Direction = SynchronisationDirection.UpdateLocal;
                        else
                            conflict.Direction = SynchronisationDirection.Unknown;
                        break;
                }

                //check behavour of this conflict
                if (!managerCoreSync.CanProcessConflict(conflict))
                    conflict.Direction = SynchronisationDirection.Disabled;

                //remove disabled conflicts
                if (conflict.Direction == SynchronisationDirection.Disabled)
                {
                    // Decrementing b makes the loop revisit the index that now holds the next
                    // conflict.
                    differences.RemoveAt(b);
                    b--;
                }
            }
        }

        /// <summary>
        /// Filters the change list in place to field names found in allowed. Example: changes Title
        /// and Color with only Title allowed leave just Title.
        /// </summary>
        private static void AllowOnly(IList<PropertyBinding> changes, IEnumerable<PropertyBinding> allowed)
        {
            for (int i = 0; i < changes.Count; i++)
            {
                var prop = changes[i];
                bool any = allowed.Any(n => n.Fieldname == prop.Fieldname);
                if (!any)
                {
                    changes.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// For an export-only synchronizer the result is Disabled, and AutomaticCompareConflict
        /// then drops the conflict.
        /// </summary>
        private static void PreferExternal(SynchronisationConflict res, SynchronizerDirectionType supportedDirection)
        {
            res.Direction = supportedDirection == SynchronizerDirectionType.Export ? SynchronisationDirection.Disabled : SynchronisationDirection.UpdateLocal;
        }

        /// <summary>
        /// For an import-only synchronizer the result is Disabled, and AutomaticCompareConflict
        /// then drops the conflict.
        /// </summary>
        private static void PreferLocal(SynchronisationConflict res, SynchronizerDirectionType supportedDirection)
        {
            res.Direction = supportedDirection == SynchronizerDirectionType.Import ? SynchronisationDirection.Disabled : SynchronisationDirection.UpdateExternal;
        }

        /// <summary>
        /// Pairs local and external items by Guid. Matched external items are removed from
        /// newItems, so whatever remains after the first loop exists only externally.
        /// </summary>
        private IEnumerable<SynchronisationConflict> GetConflicts(IList<ItemBase> newItems, SynchronizerDirectionType supportedDirection, bool isManagerSync, IProgressWindow progressWindow, bool ignoreMissingDeleted)
        {
            var conflicts = new List<SynchronisationConflict>();
            for (int i = 0; i < Items.Count; i++)
            {
                var local = Items[i];
                // This is a linear search for each local item, so the cost grows with the product
                // of the two counts.
                var n = newItems.Where(x => x.Guid.Equals(local.Guid));
                var remote = n.FirstOrDefault();
                if (remote != null)     // equal
                {
                    var changes = ((ItemBase)local).GetDifferences(remote);
                    // Equal pairs produce no conflict. The match is still removed so that the
                    // second loop does not report it as an external addition.
                    if (changes.Count == 0)
                        newItems.Remove(remote);              //to reach speed, don't report equal items anymore
                    else
                    {
                        conflicts.Add(new SynchronisationConflict(this, local, remote, supportedDirection, changes));
                        newItems.Remove(remote);
                    }
                }
                else    // missing
                {
                    // A deleted Action that is missing on the other side is skipped only when all
                    // three hold: the run is not against the default synchronizer, the item is an
                    // Action with IsDeleted set, and the add-in asks to ignore missing deleted
                    // items.
                    var action = local as Action;
                    if (isManagerSync || action == null || !action.IsDeleted || !ignoreMissingDeleted)
                        conflicts.Add(new SynchronisationConflict(this, local, null, supportedDirection));       //action deleted => don't add delete again
                }
                progressWindow.ReportProgress(i);
            }

            // Each remaining external item becomes a conflict with no local item, under the same
            // skip rule for deleted Actions.
            for (int i = 0; i < newItems.Count; i++)
            {
                var remote = newItems[i];
                var action = remote as Action;
                if (isManagerSync || action == null || !action.IsDeleted || !ignoreMissingDeleted)
                    conflicts.Add(new SynchronisationConflict(this, null, remote, supportedDirection));     //action deleted => don't add delete again
                // Progress continues after the local items, so the indices run from 0 to
                // Items.Count plus the remaining external count.
                progressWindow.ReportProgress(Items.Count + i);
            }
            return conflicts;
        }

        /// <summary>
        /// Stores the message with the local time and then notifies the log handlers.
        /// </summary>
        public void Log(LogMessageType type, string message)
        {
            var a = new LogMessage { Message = message, TimeStamp = DateTime.Now, Type = type };
            _Messages.Add(a);
            if (_OnLog != null)
                _OnLog(a);
        }

        /// <summary>
        /// Returns null when the reference has no key. Otherwise it returns the cached entry or a
        /// new one and loads the data from the default synchronizer when the entry has none.
        /// </summary>
        public ReferenceData GetReferenceData(IReference reference)
        {
            var key = reference.DataKey;
            if (key == null)
                return null;

            // A new entry is returned without being stored in References.
            var refData = References.FirstOrDefault(r => r.Key == reference.DataKey) ?? new ReferenceData { Key = reference.DataKey.Value };
            // Loading needs the default synchronizer's add-in to implement
            // IReferenceDataSynchronizer; otherwise the cast below throws InvalidCastException.
            if (refData.Data == null)
            {
                var defaultSync = GetDefaultSynchronizer();
                // A fresh add-in instance is configured and started just for this one load and is
                // stopped afterwards.
                var model = (IReferenceDataSynchronizer)defaultSync.Synchronizer.CreateAddin();
                model.Configure(defaultSync.Settings, null);
                model.StartReferenceDataSynchronisation(false, defaultSync.Password);
                var dataB = model.LoadReferenceData(reference);
                refData.Data = dataB.Data;
                model.StopReferenceDataSynchronisation(true);
            }
            return refData;
        }

        /// <summary>
        /// Stores data for a reference through the default synchronizer, giving the reference a new
        /// Guid key first if it has none, and updates its size and hash key.
        /// </summary>
        public void SetReferenceData(IReference reference, byte[] data)
        {
            // The whole cache is emptied on every save, not just the entry for this reference.
            References.Clear();

            var defaultSync = GetDefaultSynchronizer();
            var model = (IReferenceDataSynchronizer)defaultSync.Synchronizer.CreateAddin();
            model.Configure(defaultSync.Settings, null);
            model.StartReferenceDataSynchronisation(false, defaultSync.Password);

            var refData = new ReferenceData();
            // Only a newly keyed reference gets its entry put back into References; an existing
            // key leaves the cache empty.
            if (reference.DataKey == null)
            {
                reference.DataKey = Guid.NewGuid();
                References.Add(refData);
            }
            refData.Key = reference.DataKey.Value;
            refData.Data = data;
            // Size is the byte count of the data, or 0 when data is null.
            reference.Size = refData.Data?.Length ?? 0;
            reference.Hashkey = refData.Hashkey;
            model.SaveReferenceData(reference, refData.Data);
            model.StopReferenceDataSynchronisation(false);
        }

        /// <summary>
        /// Does nothing when the reference has no key. Otherwise it deletes the data through the
        /// default synchronizer and clears the key.
        /// </summary>
        public void RemoveReferenceData(IReference reference)
        {
            var key = reference.DataKey;
            if (key != null)
            {
                var defaultSync = GetDefaultSynchronizer();
                var model = (IReferenceDataSynchronizer)defaultSync.Synchronizer.CreateAddin();
                model.Configure(defaultSync.Settings, null);
                model.StartReferenceDataSynchronisation(false, defaultSync.Password);
                model.DeleteReferenceData(reference);
                // The key is cleared after the delete call, so a delete that throws leaves the
                // reference keyed.
                reference.DataKey = null;
                model.StopReferenceDataSynchronisation(false);
            }
        }

        #region internal functions
        /// <summary>
        /// The change event fires only on a real transition. Setting true twice in a row raises
        /// HasChangesChanged once.
        /// </summary>
        public bool HasChanges
        {
            get { return _HasChanges; }
            set
            {
                if (_HasChanges != value)
                {
                    _HasChanges = value;
                    if (_OnHasChangesChanged != null)
                        _OnHasChangesChanged();
                }
            }
        }

        /// <summary>
        /// Always replaces the static settings object. It starts from defaults, takes the stored
        /// file instead when it can be deserialized, and then fills in any missing values.
        /// </summary>
        internal static void LoadSettings()
        {
            _Settings = new Settings();
            // ResetAfterUpdate runs on the default instance, which is kept only when no file is
            // read successfully.
            _Settings.ResetAfterUpdate();

            var xmlFile = PathEx.GetSettingsFile();
            try
            {
                if (File.Exists(xmlFile))
                {
                    // XmlSerializer needs Settings to be a public type with a parameterless
                    // constructor.
                    var serializer = new XmlSerializer(typeof(Settings));
                    using (var target = new StreamReader(xmlFile))
                        _Settings = (Settings)serializer.Deserialize(target);
                }
            }
            catch (Exception)
            {
                // When deserialization fails, _Settings still holds the defaults created above,
                // and the user is warned through the static ReportWarning event.
                ReportWarningInternal("Unable to load your settings\nYour settings will be deleted.\nContact the Developer if you had another Problem, this cause no loss of any settings.\n\nExplanation:\n" + "Probably from old version");
                try
                {
                    var backup = xmlFile + ".bak";
                    if (File.Exists(backup))
                        File.Delete(backup);
                    // The unreadable file is moved aside, replacing any earlier .bak, so the next
                    // SaveSettings writes a new file. Errors while moving are ignored.
                    File.Move(xmlFile, backup);
                }
                catch
                {
                }
            }
            // These fill-ins also run for settings read from the file, so an older file without
            // these values still ends up complete.
            if (_Settings.ClearHeadEntries.Count == 0)
                _Settings.LoadClearHeadEntries();
            // An identifier is created once and kept from then on, because SaveSettings writes it
            // back.
            if (string.IsNullOrEmpty(_Settings.ObvevanId))
                _Settings.ObvevanId = Guid.NewGuid().ToString();
            // Bit 1 of ShowWarning is cleared when no stored sync is named "obvevan".
            if ((_Settings.ShowWarning & (uint)ObvevanWarnings.ShowOutlookMigrateWarning) > 0)
            {
                if (!_Settings.ConfiguredSyncs.Any(s => s.Name == "obvevan"))
                    _Settings.ShowWarning &= ~(uint)ObvevanWarnings.ShowOutlookMigrateWarning;
            }
        }


        private static void ReportWarningInternal(string msg)
        {
            _OnReportWarning?.Invoke(msg);
        }

        /// <summary>
        /// Rebuilds _Synchronizers from the stored configurations. An entry whose add-in is missing
        /// is kept with generic settings, and an entry that throws is left out.
        /// </summary>
        private void Init()
        {
            _Synchronizers = new List<ConfiguredSynchronizer>();
            foreach (var cfg in Settings.ConfiguredSyncs)
            {
                try
                {
                    // Add-ins are looked up by the stored name, and the result may be null when
                    // the add-in is not installed.
                    var addin = AddinManager.FindAddin(cfg.Name);
                    var configuredSynchronizer = new ConfiguredSynchronizer
                    {
                        Name = cfg.Name
                    };
                    configuredSynchronizer.SetSynchronizerAddin(addin);
                    configuredSynchronizer.SetId(cfg.Id);
                    // ActiveSettings links the stored entry to the live settings object, and
                    // SaveSettings later serializes that object's properties.
                    if (addin != null)          //plugin exists                    
                    {
                        var settings = addin.CreateSettings(cfg.Id);
                        configuredSynchronizer.SetSynchronizerSettings(settings);
                        RestoreSynchronizer(cfg, configuredSynchronizer);
                        cfg.ActiveSettings = configuredSynchronizer.Settings;
                    }
                    else        //plugin is not available
                    {
                        // Generic settings still receive the stored values whose names match their
                        // properties. ActiveSettings is null, so SaveSettings keeps the stored
                        // name and value list unchanged.
                        configuredSynchronizer.SetSynchronizerSettings(new SynchronizerSettings(cfg.Name, cfg.Id));
                        RestoreSynchronizer(cfg, configuredSynchronizer);
                        cfg.ActiveSettings = null;
                    }
                    _Synchronizers.Add(configuredSynchronizer);
                }
                catch
                {
                    // A failed entry is left out of _Synchronizers but stays in
                    // Settings.ConfiguredSyncs until SaveConfiguredSync rebuilds that list.
                    cfg.ActiveSettings = null;
                }
            }
            // With no stored synchronizer, the "File Synchronizer" addin becomes the default. Its
            // settings type must have CreateFileBackup and FileName properties, otherwise the
            // reflection calls throw; the store file lies in the working directory.
            if (_Synchronizers.Count == 0)
            {
                var defaultSync = AddSynchronizer(AddinManager.FindAddin("File Synchronizer"));
                defaultSync.Settings.Name = "Wieldyd";
                var prop = defaultSync.Settings.GetType().GetProperty("CreateFileBackup");
                prop.SetValue(defaultSync.Settings, true, null);
                var fileProp = defaultSync.Settings.GetType().GetProperty("FileName");
                fileProp.SetValue(defaultSync.Settings, "Obvevan.wmdb", null);
            }
            // The default synchronizer's settings must have a Password property. A null or empty
            // password is replaced with the literal text "NULL".
            var passwordProp = _Synchronizers[0].Settings.GetType().GetProperty("Password");
            var val = passwordProp.GetValue(_Synchronizers[0].Settings, null) as string;
            if (string.IsNullOrEmpty(val))
                passwordProp.SetValue(_Synchronizers[0].Settings, "NULL", null);
        }

        /// <summary>
        /// Copies stored name and value strings onto the settings object by reflection, converting
        /// each string to the property's type.
        /// </summary>
        private static void RestoreSynchronizer(ConfiguredSyncSave save, ConfiguredSynchronizer synchronizer)
        {
            var tSetting = synchronizer.Settings.GetType();
            foreach (var setting in save.Settings)
            {
                // Names that match no property, or only a read-only one, are skipped without
                // error.
                var propInfo = tSetting.GetProperty(setting.Name);
                if (propInfo != null && propInfo.CanWrite)
                {
                    var oVal = SynchronizerSettings.ConvertString(propInfo.PropertyType, setting.Value);
                    propInfo.SetValue(synchronizer.Settings, oVal, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds the stored name and value list of each configuration that has live settings,
        /// then serializes the whole Settings object to the settings file.
        /// </summary>
        internal static void SaveSettings()
        {
            foreach (var configSync in Settings.ConfiguredSyncs)
            {
                // Configurations without live settings keep the list they were loaded with.
                if (configSync.ActiveSettings != null)
                {
                    configSync.Settings.Clear();
                    var props = configSync.ActiveSettings.GetType().GetProperties();
                    foreach (PropertyInfo prop in props)
                    {
                        var isIgnored = false;
                        // Properties marked with XmlIgnore are not stored, and null values are
                        // left out as well. Everything else is stored as its ToString text.
                        var attributes = prop.GetCustomAttributes(true);
                        foreach (var attribute in attributes)
                        {
                            var castToXmlIgnoreAttribute = attribute as XmlIgnoreAttribute;
                            if (castToXmlIgnoreAttribute != null)
                                isIgnored = true;
                        }
                        if (!isIgnored)
                        {
                            var oVal = prop.GetValue(configSync.ActiveSettings, null);
                            // A property that is null now simply disappears from the stored list,
                            // so on the next load RestoreSynchronizer leaves that property at its
                            // default.
                            if (oVal != null)
                            {
                                configSync.Settings.Add(new ConfiguredSyncSaveSetting() { Name = prop.Name, Value = oVal.ToString() });
                            }
                        }
                    }
                }
            }



            // Serializing into memory first means a serialization error happens before the file is
            // opened and truncated, leaving the existing file intact.
            var xmlSerializer = new XmlSerializer(typeof(Settings));
            var memoryStream = new MemoryStream();
            var xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
            xmlSerializer.Serialize(xmlTextWriter, Settings);
            xmlTextWriter.Flush();

            // GetBuffer can be longer than the written data, so only the bytes up to Position are
            // written. FileMode.Create replaces any earlier content.
            using (var target = new FileStream(PathEx.GetSettingsFile(), FileMode.Create))
                target.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Position);
        }

        /// <summary>
        /// Replaces the stored configuration list with one entry per live synchronizer, in the same
        /// order, so index 0 stays the default.
        /// </summary>
        private void SaveConfiguredSync()
        {
            var data = new List<ConfiguredSyncSave>();
            foreach (var synchronizer in _Synchronizers)
            {
                var save = new ConfiguredSyncSave
                {
                    Id = synchronizer.Id,
                    Name = synchronizer.Name,
                    ActiveSettings = synchronizer.Settings
                };
                data.Add(save);
            }
            // Entries that Init left out are dropped here. Their name and value lists stay empty
            // until SaveSettings fills them from ActiveSettings.
            Settings.ConfiguredSyncs.Clear();
            Settings.ConfiguredSyncs.AddRange(data);
        }

        /// <summary>
        /// The first synchronizer added to an empty list becomes the default, which is how Init
        /// sets up the file synchronizer.
        /// </summary>
        public ConfiguredSynchronizer AddSynchronizer(Addin<ISynchronizer, SynchronizerSettings> synchronizer)
        {
            var neu = new ConfiguredSynchronizer(synchronizer);
            _Synchronizers.Add(neu);
            SaveConfiguredSync();
            return neu;
        }

        public ConfiguredSynchronizer AddSynchronizer(Addin<ISynchronizer, SynchronizerSettings> synchronizer, SynchronizerSettings newSettings)
        {
            var neu = new ConfiguredSynchronizer(synchronizer, newSettings);
            _Synchronizers.Add(neu);
            SaveConfiguredSync();
            return neu;
        }

        public void RemoveSynchronizer(ConfiguredSynchronizer configuredSynchronizer)
        {
            // Position 0 is the default synchronizer. An object that is not in the list gives -1,
            // removes nothing, and the configuration is still saved.
            if (_Synchronizers.IndexOf(configuredSynchronizer) == 0)
                throw new ObvevanException("This Sync can't be deleted.");
            _Synchronizers.Remove(configuredSynchronizer);
            SaveConfiguredSync();
        }

        public ConfiguredSynchronizer GetSynchronizer(int index)
        {
            // An index outside the list throws ArgumentOutOfRangeException.
            return _Synchronizers[index];
        }

        public ConfiguredSynchronizer GetDefaultSynchronizer()
        {
            // Every operation that needs the default synchronizer goes through this index.
            return _Synchronizers[0];
        }

        /// <summary>
        /// Because _Settings is static, any instance that is disposed saves the settings shared by
        /// all instances.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            if (_Settings != null)  //save only when loaded
                SaveSettings();
        }

        /// <summary>
        /// "none" and "!none" return new system tag objects on every call and never consult the
        /// list.
        /// </summary>
        public ITag GetTag(string title)
        {
            //system tags
            if (title == "none")
                return new NoneTag();
            if (title == "!none")
                return new InvertedTag(new NoneTag());

            //local tags
            var isInverted = false;
            // A leading "!" is stripped, and a match is then wrapped in InvertedTag. Example:
            // "!work" returns an InvertedTag around the stored "work" tag, or null if there is
            // none.
            if (title.StartsWith("!")) { isInverted = true; title = title.Substring(1); }
            // The comparison is exact and case-sensitive. With duplicate titles, the first one in
            // ToString order wins.
            foreach (var tag in GetTags())
            {
                if (tag.Title == title)
                    return isInverted ? new InvertedTag(tag) : tag;
            }
            return null;
        }

        internal IEnumerable<ITag> GetTags()
        {
            // The query is deferred, so each enumeration reflects the list as it is at that
            // moment.
            return Items.Where(item => item is ITag).OrderBy(item => item.ToString()).Select(item => (ITag)item);
        }

        public ITag AddTag(string title, IList<ITag> parentTags, RgbColor color)
        {
            // Parents are copied into the new tag before it is added to the list, so OnAddingItem
            // resolves any parent that is not yet ValidEntry.
            var tag = new Tag { Title = title, Color = color };
            foreach (var itag in parentTags)
                tag.Tags.Add(itag);
            _Items.Add(tag);
            return tag;
        }
        #endregion internal functions

        private static bool IsUndecided(SynchronisationConflict x)
        {
            // Any direction other than the two update directions, such as Unknown or Ignore, still
            // needs a decision from the user.
            return x.Direction != SynchronisationDirection.UpdateExternal && x.Direction != SynchronisationDirection.UpdateLocal;
        }

        private static bool HasConflictType(SynchronisationConflict x)
        {
            // True for any direction other than Unknown and Ignore.
            return x.Direction != SynchronisationDirection.Unknown && x.Direction != SynchronisationDirection.Ignore;
        }
    }
}
