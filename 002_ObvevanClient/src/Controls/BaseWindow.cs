using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Base of the client's dialogs. With ShowCloseButton false the title bar has no close button,
    /// so the window closes only through its own code.
    /// </summary>
    public class BaseWindow : Window
    {
        private const int GwlStyle = -16;
        private const int WsSysMenu = 0x80000;

        public BaseWindow()
        {
            ShowCloseButton = true;
        }

        public bool ShowCloseButton { get; set; }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            if (!ShowCloseButton)
            {
                IntPtr handle = new WindowInteropHelper(this).Handle;
                SetWindowLong(handle, GwlStyle, GetWindowLong(handle, GwlStyle) & ~WsSysMenu);
            }
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr handle, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr handle, int index, int newLong);
    }
}
