/// <summary>
/// Calls a method looked up by name on the target, passing the single argument. Execute and
/// Undo call the two names in swapped order relative to SecondaryCommand.
/// </summary>
internal sealed class PrimaryCommand : ItemProcessor {
    private readonly object target;
    private readonly object argument;

    internal PrimaryCommand(object target, object argument) {
        this.target = target;
        this.argument = argument;
    }

    /// <summary>
    /// Text for display: the target's type name and the argument, joined by looked-up strings. The
    /// argument's own ToString is used.
    /// </summary>
    public override string ToString() {
        return StringTable.Lookup(-629293992) + target.GetType().Name + StringTable.Lookup(-629293993) + argument;
    }

    internal override void Execute() {
        // GetMethod returns null when no public method has that name, and then the Invoke call
        // throws NullReferenceException. Any exception from the invoked method arrives wrapped in
        // TargetInvocationException.
        target.GetType().GetMethod(StringTable.Lookup(-629293984)).Invoke(target, new object[] {
            argument
        });
    }

    internal override void Undo() {
        // Calls the name that Execute does not, so this runs the step in the opposite direction.
        target.GetType().GetMethod(StringTable.Lookup(-629293953)).Invoke(target, new object[] {
            argument
        });
    }
}
