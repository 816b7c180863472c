/*
 * Seven action states with fixed values, from Inbox at 0 to Someday at 6.
 */
using System;

namespace Obvevan.Addins.Sdk
{
    [Serializable]
    public enum ActionStateType
    {
        Inbox = 0,
        DoAsap = 1,
        Scheduled = 2,
        Delegated = 3,
        Reference = 4,
        Hold = 5,
        Someday = 6
    }
}
