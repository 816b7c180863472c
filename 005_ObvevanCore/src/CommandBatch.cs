using System.Collections.Generic;

/// <summary>
/// Holds an ordered list of commands together with its open levels and a completed state for
/// running them as a batch.
/// </summary>
internal sealed class CommandBatch {
    private int openLevels;
    private bool completed;
    private readonly List<ItemProcessor> commands = new List<ItemProcessor>();

    /// <summary>
    /// Opens one more level of the batch; the batch is completed when every level is closed.
    /// </summary>
    internal void Begin() {
        openLevels++;
        completed = false;
    }

    internal void Add(ItemProcessor command) {
        commands.Add(command);
    }

    internal void Complete() {
        if (openLevels > 0)
            openLevels--;
        completed = openLevels == 0;
    }

    internal bool IsCompleted() {
        return completed;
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
