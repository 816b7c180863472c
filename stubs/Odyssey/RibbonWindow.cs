// Stand-in for the Odyssey ribbon library's RibbonWindow: a plain Window that hands its window messages to WndProc.
using System;
using System.Windows;
using System.Windows.Interop;

namespace Odyssey.Controls
{
    /// <summary>
    /// Window whose Win32 messages pass through the overridable WndProc once the window handle exists.
    /// </summary>
    public class RibbonWindow : Window
    {
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(this.WndProc);
        }

        /// <summary>
        /// Sees every message of the window; leaves it to the default handling unless handled is set.
        /// </summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return IntPtr.Zero;
        }
    }
}
