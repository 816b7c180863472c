namespace Obvevan.Client.Controls
{
    /// <summary>
    /// A control a mode shows, in the section bar or as the main content. MainWindow tells the main
    /// content when its section is shown and left.
    /// </summary>
    public class ModeControl : BaseControl
    {
        internal ModeBase ModeBase { get; set; }

        internal virtual void OnViewActiveted()
        {
        }

        internal virtual void OnViewDeactivated()
        {
        }
    }
}
