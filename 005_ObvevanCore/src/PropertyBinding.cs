namespace Obvevan.Core
{
    /// <summary>
    /// One property whose value differs between two items, with both values.
    /// </summary>
    public class PropertyBinding
    {
        public PropertyBinding(string fieldname, object value, object otherValue)
        {
            Fieldname = fieldname;
            Value = value;
            OtherValue = otherValue;
        }

        public string Fieldname { get; private set; }

        public object Value { get; private set; }

        public object OtherValue { get; private set; }

        public string GetDescription()
        {
            return Fieldname + ": " + Value + " / " + OtherValue;
        }
    }
}
