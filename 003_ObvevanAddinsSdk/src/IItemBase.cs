namespace Obvevan.Addins.Sdk
{
    public interface IItemBase
    {
        bool ValidEntry { get; set; }
        ISynchronizerIdList SynchronizerIDs { get; }
        IItemBase Clone();
        void AddMissingSynchronizerIDs(IItemBase from);
        bool SameId(IItemBase other);
    }
}
