// Stand-in for the Odyssey ribbon library's marker interface of controls that sit in a ribbon.
namespace Odyssey.Controls.Ribbon.Interfaces
{
    /// <summary>
    /// Marks a control made to sit inside a ribbon layout.
    /// </summary>
    public interface IRibbonControl
    {
    }
}
