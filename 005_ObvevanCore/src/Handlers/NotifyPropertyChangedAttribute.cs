using System;

namespace Obvevan.Core.Handlers
{
    /// <summary>
    /// Marks a property whose setter raises the change events of its item. The setter itself does
    /// the raising, through ObservableItem.SetProperty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotifyPropertyChangedAttribute : Attribute
    {
    }
}
