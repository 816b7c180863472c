/*
 * Base ribbon tab that holds a Communicator and a ModeBase for derived tabs and offers virtual
 * hooks for them to override. The Communicator setter calls OnCommunicatorChanging while the old
 * value is still stored and OnCommunicatorChanged after the new one, so a subclass can detach from
 * one and attach to the next.
 */
using Odyssey.Controls;
using Obvevan.Client;

namespace Obvevan.Client.Controls
{
    public class RibbonBase : RibbonTabItem
    {
        internal Communicator Communicator
        {
            get { return communicator; }
            set
            {
                OnCommunicatorChanging();
                communicator = value;
                OnCommunicatorChanged();
            }
        }

        internal ModeBase ModeBase { get; set; }

        protected internal virtual void OnCommunicatorChanged()
        {
        }

        protected internal virtual void OnCommunicatorChanging()
        {
        }

        protected internal virtual void UpdateControls(bool containsTag, bool containsAction, bool containsActionTemplate, bool containsUser)
        {
        }

        private Communicator communicator;
    }
}
