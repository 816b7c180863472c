using System.Windows;
using System.Windows.Controls;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    /// <summary>
    /// A step of the weekly review in the window's tree; selecting it shows its page.
    /// </summary>
    internal class ReviewPageNode : TreeViewItem
    {
        internal ReviewPageNode(UIElement page)
        {
            PageControl = page as PlaceholderPage ?? new PlaceholderPage { Content = page };
        }

        internal string Title
        {
            get { return (string)Header; }
            set { Header = value; }
        }

        internal PlaceholderPage PageControl { get; private set; }

        internal void Init(ClientCommunicator communicator)
        {
            PageControl.Init(communicator);
        }
    }
}
