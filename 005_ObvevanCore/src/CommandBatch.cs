using System.Collections.Generic;

/// <summary>
/// Holds an ordered list of commands together with a position and an executed state for running
/// them as a batch.
/// </summary>
internal sealed class CommandBatch {
    private int position;
    private bool executed;
    private readonly List<ItemProcessor> commands = new List<ItemProcessor>();

    /// <summary>
    /// Opens one more level of the batch; the batch is completed when every level is closed.
    /// </summary>
    internal void Begin() {
        position++;
        executed = false;
    }

    internal void Add(ItemProcessor command) {
        commands.Add(command);
    }

    internal void Complete() {
        if (position > 0)
            position--;
        executed = position == 0;
    }

    internal bool IsCompleted() {
        return executed;
    }

    /// <summary>
    /// Runs the commands back, last first.
    /// </summary>
    internal void Undo() {
        for (int i = commands.Count - 1; i >= 0; i--)
            commands[i].Undo();
    }

    internal void Redo() {
        foreach (var command in commands)
            command.Execute();
    }
}
