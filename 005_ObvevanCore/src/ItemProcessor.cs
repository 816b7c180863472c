/// <summary>
/// One recorded step of an undo batch: Execute runs it forward, the second method runs it back.
/// </summary>
internal abstract class ItemProcessor {
    internal abstract void Execute();

    internal abstract void __n710cdcce3fecfb307a7fe52a();
}
