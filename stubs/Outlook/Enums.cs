// Stand-in for the Outlook interop assembly's enumerations: only the members the program uses,
// with Outlook's values.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3
    }

    public enum OlDefaultFolders
    {
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderTasks = 13
    }

    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1
    }

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    public enum OlTaskStatus
    {
        olTaskNotStarted = 0,
        olTaskWaiting = 3,
        olTaskDeferred = 4
    }

    public enum OlSaveAsType
    {
        olMSG = 3
    }
}
