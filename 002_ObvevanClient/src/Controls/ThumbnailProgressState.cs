/*
 * Taskbar progress states; the nonzero values are each a distinct bit.
 */
namespace Obvevan.Client.Controls
{
    public enum ThumbnailProgressState
    {
        NoProgress = 0,
        Indeterminate = 1,
        Normal = 2,
        Error = 4,
        Paused = 8
    }
}
