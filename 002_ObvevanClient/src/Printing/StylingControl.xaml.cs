/*
 * A control whose content and look come entirely from its markup; the constructor only loads that
 * markup.
 */
namespace Obvevan.Client.Printing
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class StylingControl : Control
    {
        public StylingControl()
        {
            InitializeComponent();
        }
    }
}
