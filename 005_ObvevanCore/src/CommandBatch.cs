using System.Collections.Generic;

/// <summary>
/// Holds an ordered list of commands together with a position and an executed state for running
/// them as a batch.
/// </summary>
internal sealed class CommandBatch {
    private int position;
    private bool executed;
    private readonly List<ItemProcessor> commands = new List<ItemProcessor>();
}
