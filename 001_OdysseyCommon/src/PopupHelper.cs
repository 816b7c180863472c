/*
 * Tells whether one element sits above another by climbing from the child, preferring visual
 * parents and falling back to logical ones.
 */
using System.Windows;
using System.Windows.Media;

namespace Odyssey.Common
{
    public static class PopupHelper
    {
        public static bool IsLogicalAncestorOf(this UIElement ancestor, UIElement child)
        {
            if (child != null)
            {
                FrameworkElement element = child as FrameworkElement;
                while (element != null)
                {
                    FrameworkElement parent = VisualTreeHelper.GetParent(element) as FrameworkElement;
                    if (parent == null)
                    {
                        // With no visual parent, the logical parent lets the walk continue beyond
                        // a detached visual root.
                        parent = element.Parent as FrameworkElement;
                    }
                    element = parent;
                    // Checked after stepping up, so an element is never its own ancestor; a
                    // non-FrameworkElement step ends the walk with false.
                    if (element == ancestor)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
