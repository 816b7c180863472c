/*
 * Declares a callback type that receives an item of type T and a field name.
 */
namespace Obvevan.Core.Handlers
{
    
    public delegate void ItemBaseChangeEventHandler<T>(T item, string fieldname);
}
