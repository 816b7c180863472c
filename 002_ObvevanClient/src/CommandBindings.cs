using System.Windows.Input;

namespace Obvevan.Client
{
    /// <summary>
    /// The client's commands. MainWindow binds their handlers; ribbons, menus and editors execute
    /// them, under the other holders' names below, which point at these same instances.
    /// </summary>
    internal static class CommandBindings
    {
        internal static readonly RoutedUICommand Save = new RoutedUICommand("Save", "Save", typeof(CommandBindings));
        internal static readonly RoutedUICommand Print = new RoutedUICommand("Print", "Print", typeof(CommandBindings));
        internal static readonly RoutedUICommand CreateProject = new RoutedUICommand("Create project", "CreateProject", typeof(CommandBindings));
        internal static readonly RoutedUICommand TagProject = new RoutedUICommand("Tag project", "TagProject", typeof(CommandBindings));
        internal static readonly RoutedUICommand RemoveProject = new RoutedUICommand("Remove project", "RemoveProject", typeof(CommandBindings));
        internal static readonly RoutedUICommand CreateIssue = new RoutedUICommand("Create action", "CreateIssue", typeof(CommandBindings));
        internal static readonly RoutedUICommand DuplicateIssue = new RoutedUICommand("Duplicate action", "DuplicateIssue", typeof(CommandBindings));
        internal static readonly RoutedUICommand ConvertIssueToTemplate = new RoutedUICommand("Convert action to template", "ConvertIssueToTemplate", typeof(CommandBindings));
        internal static readonly RoutedUICommand DeleteIssue = new RoutedUICommand("Delete action", "DeleteIssue", typeof(CommandBindings));
        internal static readonly RoutedUICommand CreateTemplate = new RoutedUICommand("Create template", "CreateTemplate", typeof(CommandBindings));
        internal static readonly RoutedUICommand CreateTag = new RoutedUICommand("Create tag", "CreateTag", typeof(CommandBindings));
        internal static readonly RoutedUICommand Sync = new RoutedUICommand("Synchronize", "Sync", typeof(CommandBindings));
        internal static readonly RoutedUICommand ToggleLock = new RoutedUICommand("Lock / unlock", "ToggleLock", typeof(CommandBindings));
        internal static readonly RoutedUICommand RemoveTag = new RoutedUICommand("Remove tag", "RemoveTag", typeof(CommandBindings));
        internal static readonly RoutedUICommand CreateUser = new RoutedUICommand("Create contact", "CreateUser", typeof(CommandBindings));
        internal static readonly RoutedUICommand CreateUserContactGroup = new RoutedUICommand("Create contact group", "CreateUserContactGroup", typeof(CommandBindings));
        internal static readonly RoutedUICommand RemoveContactGroup = new RoutedUICommand("Remove contact group", "RemoveContactGroup", typeof(CommandBindings));
        internal static readonly RoutedUICommand ResetPassword = new RoutedUICommand("Reset password", "ResetPassword", typeof(CommandBindings));
    }

    /// <summary>
    /// The item ribbon's name for the create commands.
    /// </summary>
    internal static class MenuCommands
    {
        internal static readonly RoutedUICommand CreateAction = CommandBindings.CreateIssue;
        internal static readonly RoutedUICommand CreateProject = CommandBindings.CreateProject;
        internal static readonly RoutedUICommand CreateTag = CommandBindings.CreateTag;
        internal static readonly RoutedUICommand CreateActionTemplate = CommandBindings.CreateTemplate;
        internal static readonly RoutedUICommand CreateUser = CommandBindings.CreateUser;
        internal static readonly RoutedUICommand CreateContactGroup = CommandBindings.CreateUserContactGroup;
    }

    /// <summary>
    /// The tags editor's name for the create-tag command, executed with the new tag's title.
    /// </summary>
    internal static class Locator
    {
        internal static readonly RoutedUICommand TagManager = CommandBindings.CreateTag;
    }

    /// <summary>
    /// The contact group menu's name for the remove command.
    /// </summary>
    internal static class Icons
    {
        internal static readonly RoutedUICommand Delete = CommandBindings.RemoveContactGroup;
    }
}

namespace Obvevan.Core.Command
{
    using Obvevan.Client;
    using System.Windows.Input;

    /// <summary>
    /// The security page's name for the reset-password command.
    /// </summary>
    internal static class CoreCommands
    {
        internal static readonly RoutedUICommand ResetPassword = CommandBindings.ResetPassword;
    }
}
