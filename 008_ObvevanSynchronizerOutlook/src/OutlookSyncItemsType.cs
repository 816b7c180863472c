/*
 * Bit flags naming item kinds to sync; Tasks | Contacts equals 3.
 */
using System;

namespace Obvevan.Synchronizer.Outlook
{
    [Flags]
    public enum OutlookSyncItemsType
    {
        None = 0,
        Tasks = 1,
        Contacts = 2,
        Appointments = 4
    }
}
