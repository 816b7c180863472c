#region


#endregion

namespace Obvevan.Core
{
    /// <summary>
    /// Interface for obvevan Progress Window.
    /// </summary>
    
    public interface IProgressWindow
    {
        /// <summary>
        /// Called when the process is starting.
        /// </summary>
        void Start(string synchronizerName);

        /// <summary>
        /// When the process is stopped or aborted.
        /// </summary>
        void Stop();

        /// <summary>
        /// Show error.
        /// </summary>
        void ShowError(string errorKey);

        /// <summary>
        /// Total steps.
        /// </summary>
        void ReportSectionCount(int maxSectionsNewValue);

        /// <summary>
        /// Progress of the current single step.
        /// </summary>
        void ReportProgressSection(string titleKey, int maxProgress);

        /// <summary>
        /// Progress of the current single step.
        /// </summary>
        void ReportProgress(int progres);

        /// <summary>
        /// Input by the user requested.
        /// </summary>
        void ReportUserInput();
    }
}
