namespace Obvevan.Core
{
    /// <summary>
    /// Undo step of a property change, holding the value the property does not have now. Running
    /// it either way swaps that value with the current one, so undo restores the old value and
    /// redo the new one.
    /// </summary>
    internal sealed class PropertyChange : ItemProcessor
    {
        private readonly object target;
        private readonly string fieldname;
        private object value;

        internal PropertyChange(object target, string fieldname, object value)
        {
            this.target = target;
            this.fieldname = fieldname;
            this.value = value;
        }

        internal override void Execute()
        {
            var property = target.GetType().GetProperty(fieldname);
            var currentValue = property.GetValue(target, null);
            property.SetValue(target, value, null);
            value = currentValue;
        }

        internal override void Undo()
        {
            Execute();
        }
    }
}
