/*
 * Carries event data for a keyboard hook. The virtual-key code is cast to Keys, and the Alt,
 * Control, Shift and Windows flags are read when the object is built. Handlers can set Handled to
 * report that the key was consumed.
 */
namespace Obvevan.Client.Controls
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class HookEventArgs : EventArgs
    {
        internal Keys Key;
        internal bool Alt;
        internal bool Control;
        internal bool Shift;
        internal bool Windows;
        internal bool Handled;

        [DllImport("user32")]
        private static extern short GetKeyState(int virtKey);

        internal HookEventArgs(uint keyCode)
        {
            this.Key = (Keys)keyCode;
            this.Alt = (System.Windows.Forms.Control.ModifierKeys & Keys.Alt) == 0 ? false : true;
            this.Control = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) == 0 ? false : true;
            this.Shift = (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == 0 ? false : true;
            // The Windows flag queries only the left Windows key.
            this.Windows = ((GetKeyState((int)Keys.LWin) & 0x10000000) == 0) ? false : true;
        }
    }
}
