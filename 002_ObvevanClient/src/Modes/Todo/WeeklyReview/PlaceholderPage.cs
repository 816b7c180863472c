using System;
using System.Windows.Controls;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    /// <summary>
    /// The page area of a review step. Holding a review list, it hands the list the communicator
    /// and tells it when the step is shown or left; empty, it is the page of a step the review
    /// names but lists nothing for.
    /// </summary>
    internal class PlaceholderPage : ContentControl, IDisposable
    {
        internal void Init(ClientCommunicator communicator)
        {
            var page = Content as ReviewActions;
            if (page != null)
            {
                page.Communicator = communicator;
                page.OnCommunicatorChanged();
            }
        }

        internal void Update(bool selected)
        {
            var page = Content as ReviewActions;
            if (page != null && selected)
            {
                page.OnSelected();
            }
            else if (page != null)
            {
                page.OnDeselected();
            }
        }

        /// <summary>
        /// A step is one page, so Next and Back always go on to the neighbouring step.
        /// </summary>
        internal bool IsNextEnabled()
        {
            return false;
        }

        internal void Next()
        {
        }

        internal bool IsBackEnabled()
        {
            return false;
        }

        internal void Back()
        {
        }

        public void Dispose()
        {
            var page = Content as IDisposable;
            if (page != null)
            {
                page.Dispose();
            }
        }
    }
}
