using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// A list that reports each item added or removed, asks ItemAdding before an add, and passes
    /// on the change events of its items. While IsChangeEventsEnabled is off, the item changes are
    /// not passed on; adds and removes are still reported.
    /// </summary>
    [Serializable]
    public class ObservableList<T> : IObservableList<T>
    {
        private readonly List<T> list = new List<T>();

        private bool isChangeEventsEnabled = true;

        [field: NonSerialized]
        public event CancelEventHandler<T> ItemAdding;

        [field: NonSerialized]
        public event NotifyEventHandler<T> ItemAdded;

        [field: NonSerialized]
        public event NotifyEventHandler<T> ItemRemoved;

        [field: NonSerialized]
        public event NotifyEventHandler<T, ItemChangeArgs> ItemChanging;

        [field: NonSerialized]
        public event NotifyEventHandler<T, ItemChangeArgs> ItemChanged;

        /// <summary>
        /// The items as read; every read goes through here.
        /// </summary>
        protected virtual List<T> List
        {
            get { return list; }
        }

        [XmlIgnore]
        public bool IsChangeEventsEnabled
        {
            get { return isChangeEventsEnabled; }
            set { isChangeEventsEnabled = value; }
        }

        public int Count
        {
            get { return List.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public T this[int index]
        {
            get { return List[index]; }
            set
            {
                var oldItem = list[index];
                Detach(oldItem);
                list[index] = value;
                Attach(value);
                if (ItemRemoved != null)
                    ItemRemoved(oldItem);
                if (ItemAdded != null)
                    ItemAdded(value);
            }
        }

        public void Add(T item)
        {
            AddAt(-1, item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void Insert(int index, T item)
        {
            AddAt(index, item);
        }

        /// <summary>
        /// Adds at the index, or at the end for a negative index, unless ItemAdding refuses.
        /// </summary>
        private void AddAt(int index, T item)
        {
            if (ItemAdding != null && !ItemAdding(item))
                return;
            list.Insert(index < 0 ? list.Count : index, item);
            Attach(item);
            if (ItemAdded != null)
                ItemAdded(item);
        }

        public bool Remove(T item)
        {
            var index = list.IndexOf(item);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            var item = list[index];
            list.RemoveAt(index);
            Detach(item);
            if (ItemRemoved != null)
                ItemRemoved(item);
        }

        public void Clear()
        {
            while (list.Count > 0)
                RemoveAt(list.Count - 1);
        }

        public bool Contains(T item)
        {
            return List.Contains(item);
        }

        public int IndexOf(T item)
        {
            return List.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Attach(T item)
        {
            var observableItem = item as IObservableItem;
            if (observableItem == null)
                return;
            observableItem.PropertyChanging += OnItemChanging;
            observableItem.PropertyChanged += OnItemChanged;
        }

        private void Detach(T item)
        {
            var observableItem = item as IObservableItem;
            if (observableItem == null)
                return;
            observableItem.PropertyChanging -= OnItemChanging;
            observableItem.PropertyChanged -= OnItemChanged;
        }

        private void OnItemChanging(object sender, ItemChangeArgs e)
        {
            if (isChangeEventsEnabled && ItemChanging != null)
                ItemChanging((T)sender, e);
        }

        private void OnItemChanged(object sender, ItemChangeArgs e)
        {
            if (isChangeEventsEnabled && ItemChanged != null)
                ItemChanged((T)sender, e);
        }
    }
}
