/*
 * Window placement data in sequential layout for interop: length, flags, show command, minimized
 * and maximized points and normal rectangle, where SwNormal is show command 1.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Obvevan.Client.Controls
{
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct WindowPlacement
    {
        internal int Length;
        internal int Flags;
        internal int ShowCmd;
        internal Point PtMinPosition;
        internal Point PtMaxPosition;
        internal Rectangle RcNormalPosition;

        internal enum ShowWindowConstants
        {
            SwNormal = 1
        }
    }

}
