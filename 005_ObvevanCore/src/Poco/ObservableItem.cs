using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Handlers;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// An object whose notified setters raise PropertyChanging before and PropertyChanged after a
    /// change, while IsChangeEventsEnabled is set.
    /// </summary>
    [Serializable]
    public class ObservableItem : IObservableItem
    {
        [field: NonSerialized]
        public event NotifyEventHandler<object, ItemChangeArgs> PropertyChanging;

        [field: NonSerialized]
        public event NotifyEventHandler<object, ItemChangeArgs> PropertyChanged;

        private bool isChangeEventsEnabled = true;

        [XmlIgnore]
        public bool IsChangeEventsEnabled
        {
            get { return isChangeEventsEnabled; }
            set { isChangeEventsEnabled = value; }
        }

        /// <summary>
        /// Sets a field and reports the change. Setting the value the field already holds reports
        /// nothing and returns false.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string fieldname = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            OnPropertyChanging(new ItemChangeArgs { Fieldname = fieldname, ChangeEventType = ChangeEventType.Default, Item = this });
            field = value;
            OnPropertyChanged(new ItemChangeArgs { Fieldname = fieldname, ChangeEventType = ChangeEventType.Default, Item = this });
            return true;
        }

        protected void OnPropertyChanging(ItemChangeArgs args)
        {
            if (isChangeEventsEnabled && PropertyChanging != null)
                PropertyChanging(this, args);
        }

        protected void OnPropertyChanged(ItemChangeArgs args)
        {
            if (isChangeEventsEnabled && PropertyChanged != null)
                PropertyChanged(this, args);
        }
    }
}
