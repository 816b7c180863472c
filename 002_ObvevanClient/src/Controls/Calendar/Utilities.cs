/*
 * Static helpers for the calendar controls: one walks up the WPF visual tree to the nearest
 * element of a given type, the other checks whether mouse movement passes the system drag
 * thresholds.
 */
namespace Obvevan.Client.Controls.Calendar
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    internal class Utilities
    {
        internal static FrameworkElement FindVisualAncestor(Type ancestorType, Visual visual)
        {
            // Starts with the element itself, so a match returns it; if nothing up to the root
            // matches, the result is null.
            while (visual != null && !ancestorType.IsInstanceOfType(visual))
            {
                visual = (Visual)VisualTreeHelper.GetParent(visual);
            }

            return (FrameworkElement)visual;
        }

        internal static bool IsMovementBigEnough(Point initialMousePosition, Point currentPosition)
        {
            return (Math.Abs(currentPosition.X - initialMousePosition.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(currentPosition.Y - initialMousePosition.Y) >= SystemParameters.MinimumVerticalDragDistance);
        }
    }
}
