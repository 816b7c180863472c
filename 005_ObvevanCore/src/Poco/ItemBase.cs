using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Poco
{
    /// <summary>
    /// Base of every stored item: identity, validity, the ids other synchronizers know it by, and
    /// the comparison used by the synchronisation.
    /// </summary>
    [Serializable]
    public abstract class ItemBase : ObservableItem, IItemBase
    {
        private readonly SynchronizerIdList synchronizerIDs = new SynchronizerIdList();

        /// <summary>
        /// False for an item that only holds the id of the item it stands for (just loaded, not
        /// yet resolved); set once the item is in the core's list.
        /// </summary>
        [XmlIgnore]
        public bool ValidEntry { get; set; }

        [XmlIgnore]
        public ISynchronizerIdList SynchronizerIDs
        {
            get { return synchronizerIDs; }
        }

        /// <summary>
        /// The identity by which the same item is matched in two stores.
        /// </summary>
        [XmlIgnore]
        public abstract Guid Guid { get; }

        public abstract IItemBase Clone();

        internal abstract void CopyPropertiesFrom(ItemBase itemBase);

        public void AddMissingSynchronizerIDs(IItemBase from)
        {
            SynchronizerIDs.AddMissing(from.SynchronizerIDs);
        }

        public bool SameId(IItemBase other)
        {
            return other != null && other.Guid == Guid;
        }

        protected void OnChildAdded(string fieldname, object child)
        {
            OnChildChange(fieldname, child, ChangeEventType.ChildAdded);
        }

        protected void OnChildRemoved(string fieldname, object child)
        {
            OnChildChange(fieldname, child, ChangeEventType.ChildRemoved);
        }

        protected void OnChildChange(string fieldname, object child, ChangeEventType changeEventType)
        {
            var args = new ItemChangeArgs { Fieldname = fieldname, ChangeEventType = changeEventType, Item = child };
            OnPropertyChanging(args);
            OnPropertyChanged(args);
        }

        /// <summary>
        /// Lists the synchronized properties (those marked [Synchronize], except Ignore) whose
        /// values differ from the other item's. Without another item every set property differs.
        /// </summary>
        public List<PropertyBinding> GetDifferences(ItemBase other)
        {
            var result = new List<PropertyBinding>();
            foreach (var property in GetType().GetProperties())
            {
                var attribute = (SynchronizeAttribute)Attribute.GetCustomAttribute(property, typeof(SynchronizeAttribute));
                if (attribute == null || attribute.Type == SynchronizeAttributeType.Ignore)
                    continue;
                var value = property.GetValue(this, null);
                var otherValue = other != null && other.GetType() == GetType() ? property.GetValue(other, null) : null;
                if (!IsSameValue(value, otherValue))
                    result.Add(new PropertyBinding(property.Name, value, otherValue));
            }
            return result;
        }

        /// <summary>
        /// Items compare by id, lists by their elements in any order, everything else by Equals.
        /// </summary>
        private static bool IsSameValue(object value, object otherValue)
        {
            if (value == null || otherValue == null)
                return value == otherValue;
            var item = value as IItemBase;
            if (item != null)
                return item.SameId(otherValue as IItemBase);
            var list = value as IEnumerable;
            if (list != null && !(value is string))
            {
                var values = list.Cast<object>().ToList();
                var otherValues = ((IEnumerable)otherValue).Cast<object>().ToList();
                return values.Count == otherValues.Count && values.All(v => otherValues.Any(o => IsSameValue(v, o)));
            }
            return value.Equals(otherValue);
        }
    }
}
