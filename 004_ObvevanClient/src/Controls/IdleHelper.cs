using System;
using System.Runtime.InteropServices;

namespace Obvevan.Client.Controls
{
    internal class IdleHelper
    {
        /// <summary>
        /// Layout used by GetLastInputInfo.
        /// </summary>
        public struct LastInputInfo
        {
            /// <summary>
            /// The size of the structure, in bytes. 
            /// This member must be set to sizeof(LASTINPUTINFO). 
            /// </summary>
            public UInt32 cbSize;

            /// <summary>
            /// The tick count when the last input event was received.
            /// </summary>
            public UInt32 dwTime;
        }

        internal static TimeSpan GetInactiveTime()
        {
            LastInputInfo info = new IdleHelper.LastInputInfo();
            // cbSize must be set before the call.
            info.cbSize = (UInt32)Marshal.SizeOf(info);

            if (GetLastInputInfo(ref info))
            {
                // Both values are milliseconds since system start, so their unsigned difference is
                // the idle time, also once the tick count wraps.
                return TimeSpan.FromMilliseconds(unchecked((UInt32)Environment.TickCount - info.dwTime));
            }
            else
            {
                // A failed call reports no idle time at all.
                return TimeSpan.Zero;
            }
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref IdleHelper.LastInputInfo plii);
    }
}
