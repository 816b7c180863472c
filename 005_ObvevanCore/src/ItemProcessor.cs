/// <summary>
/// One recorded step of an undo batch: Execute runs it forward, Undo runs it back.
/// </summary>
internal abstract class ItemProcessor {
    internal abstract void Execute();

    internal abstract void Undo();
}
