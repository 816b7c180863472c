/// <summary>
/// Holds a target and one argument. Execute and Undo each look up a method on the target's runtime
/// type by a name from StringTable and invoke it with the argument, each using the name that the
/// other uses in PrimaryCommand.
/// </summary>
internal sealed class SecondaryCommand : ItemProcessor {
    private readonly object target;
    private readonly object argument;

    internal SecondaryCommand(object target, object argument) {
        this.target = target;
        this.argument = argument;
    }

    public override string ToString() {
        return StringTable.Lookup(-629293175) + target.GetType().Name + StringTable.Lookup(-629293178) + argument;
    }

    internal override void Execute() {
        target.GetType().GetMethod(StringTable.Lookup(-629293953)).Invoke(target, new object[] {
            argument
        });
    }

    internal override void Undo() {
        target.GetType().GetMethod(StringTable.Lookup(-629293984)).Invoke(target, new object[] {
            argument
        });
    }
}
