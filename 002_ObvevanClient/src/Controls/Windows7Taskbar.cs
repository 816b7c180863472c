using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Shell;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Shows progress on the taskbar button of the WPF window with the given handle, through WPF's
    /// TaskbarItemInfo. A handle of no WPF window is ignored.
    /// </summary>
    internal static class Windows7Taskbar
    {
        internal static void SetProgressValue(IntPtr handle, ulong completed, ulong total)
        {
            TaskbarItemInfo info = GetTaskbarItemInfo(handle);
            if (info != null && total > 0)
            {
                info.ProgressValue = (double)completed / total;
            }
        }

        internal static void SetProgressState(IntPtr handle, ThumbnailProgressState state)
        {
            TaskbarItemInfo info = GetTaskbarItemInfo(handle);
            if (info != null)
            {
                // Both enums list the same states; only the first is named differently.
                info.ProgressState = state == ThumbnailProgressState.NoProgress
                    ? TaskbarItemProgressState.None
                    : (TaskbarItemProgressState)Enum.Parse(typeof(TaskbarItemProgressState), state.ToString());
            }
        }

        private static TaskbarItemInfo GetTaskbarItemInfo(IntPtr handle)
        {
            HwndSource source = handle != IntPtr.Zero ? HwndSource.FromHwnd(handle) : null;
            Window window = source != null ? source.RootVisual as Window : null;
            if (window == null)
            {
                return null;
            }

            if (window.TaskbarItemInfo == null)
            {
                window.TaskbarItemInfo = new TaskbarItemInfo();
            }

            return window.TaskbarItemInfo;
        }
    }
}
