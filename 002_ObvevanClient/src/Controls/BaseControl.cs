using System.Windows.Controls;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Base for controls that need the Communicator. Subclasses get a hook just before the value is
    /// replaced, while the old value is still readable, and another just after.
    /// </summary>
    public class BaseControl : UserControl
    {
        private ClientCommunicator communicator;

        internal ClientCommunicator Communicator
        {
            get { return communicator; }
            set
            {
                OnCommunicatorChanging();
                communicator = value;
                OnCommunicatorChanged();
            }
        }

        protected internal virtual void OnCommunicatorChanging()
        {
        }

        protected internal virtual void OnCommunicatorChanged()
        {
        }
    }
}
