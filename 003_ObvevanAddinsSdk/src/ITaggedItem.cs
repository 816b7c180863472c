/*
 * Adds a get-only observable tag list to the IItemBase contract.
 */
namespace Obvevan.Addins.Sdk
{
    public interface ITaggedItem : IItemBase
    {
        IObservableList<ITag> Tags { get; }
    }
}
