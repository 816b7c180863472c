/*
 * Declares one settable integer Order for property editors to expose.
 */
namespace Obvevan.Client.Controls
{
    public interface IPropertyEditor
    {
        int Order { get; set; }
    }
}
