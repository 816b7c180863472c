/*
 * Payload of the change events: the field name, the change kind and the related item.
 */
namespace Obvevan.Addins.Sdk
{
    public class ItemChangeArgs
    {
        public string Fieldname { get; set; }
        public ChangeEventType ChangeEventType { get; set; }
        public object Item { get; set; }
    }
}
