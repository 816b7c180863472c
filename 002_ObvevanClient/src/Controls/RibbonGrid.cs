/*
 * A Grid that implements IRibbonControl and adds no members of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Odyssey.Controls.Ribbon.Interfaces;

namespace Obvevan.Client.Controls
{
    internal class RibbonGrid : Grid, IRibbonControl
    {
        public RibbonGrid()
        {
        }
    }
}
