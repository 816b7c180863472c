/*
 * Code-behind for a calendar day box that only loads its XAML-defined layout.
 */
namespace Obvevan.Client.Controls.Calendar
{
    using System.Windows.Controls;

    internal partial class DayBoxControl : UserControl
    {
        internal DayBoxControl()
        {
            this.InitializeComponent();
        }
    }
}
