/*
 * Four action priority levels with explicit values, Low at 0 up to Urgent at 3.
 */
using System;

namespace Obvevan.Addins.Sdk
{
    [Serializable]
    public enum ActionPriorityType
    {
        Low = 0,
        Normal = 1,
        High = 2,
        Urgent = 3
    }
}
