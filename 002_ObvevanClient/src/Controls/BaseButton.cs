using Odyssey.Controls;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// The button of the client's windows and views.
    /// </summary>
    public class BaseButton : RibbonButton
    {
    }
}
