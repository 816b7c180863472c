/*
 * Shows a modal synchronization progress dialog and mirrors its progress on the taskbar button of
 * the owner window, or of itself when it has no owner. The bar is divided into sections of ten
 * steps each. ReportSectionCount sets the bar maximum, each ReportProgressSection advances to the
 * next section, and ReportProgress fills the current section in proportion. Calls made off the UI
 * thread are re-invoked on the dispatcher, and ReportUserInput pauses the taskbar state until
 * progress next changes.
 */
#region Usings

using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

#endregion

#pragma warning disable 1591

namespace Obvevan.Client.Windows
{
    /// <summary>
    /// Interaktionslogik für ProgressWindow.xaml
    /// </summary>
    internal partial class ProgressWindow : BaseWindow, IProgressWindow
    {
        /// <summary>
        /// Last value computed by ReportProgress; the bar and taskbar are updated only when a new
        /// value differs from it.
        /// </summary>
        private int currentValue;
        /// <summary>
        /// Each section spans this many bar steps, so progress within one section has at most ten
        /// distinct positions.
        /// </summary>
        private const int stepsPerSection = 10;
        /// <summary>
        /// Set by ReportUserInput; the next changed progress value restores the Normal state and
        /// re-enables the bar.
        /// </summary>
        private bool paused;
        private string synchronizerName;

        internal ProgressWindow(Window owner)
        {
            // sectionCount starts at -1 so the first ReportProgressSection moves it to section 0,
            // and maxSectionValue of 1 keeps the division in ReportProgress defined.
            maxSections = 1;
            maxSectionValue = 1;
            sectionCount = -1;

            ShowCloseButton = false;

            InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The cast applies to the setting before dividing by 100.0, so a setting whose
                // integer value is 150 gives a factor of 1.5.
                var m = (int) ManagerCore.Settings.DisplayScaling/100.0;
                adorner.LayoutTransform = new ScaleTransform(m, m);
            }

            Title = "Synchronizing ...";
            Owner = owner;
            ShowInTaskbar = Owner == null;

            paused = false;
        }

        #region IProgressWindow Members

		private int maxSections;
		private int maxSectionValue;
		private int sectionCount;

        public void ReportProgress(int progress)
        {
            // Integer math truncates after multiplying: with sectionCount 2, progress 30 and
            // maxSectionValue 60, the value is 20 + 300/60 = 25.
            int newValue = sectionCount*stepsPerSection + stepsPerSection*progress/maxSectionValue;

            if (newValue != currentValue)
            {
                // The re-invoked call recomputes the value and stores currentValue itself, so this
                // call returns before the assignment below.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new NotifyEventHandler<int>(ReportProgress), progress);
                    return;
                }

                //set windows 7 progress
                var handle = new WindowInteropHelper(Owner ?? this).Handle;
                Windows7Taskbar.SetProgressValue(handle, (ulong) newValue, (ulong) ProgressBar.Maximum);

                //reactivate progress after user input
                if (paused)
                {
                    Windows7Taskbar.SetProgressState(handle, ThumbnailProgressState.Normal);
                    paused = false;
                    ProgressBar.IsEnabled = true;
                }

                ProgressBar.Value = newValue;
            }

            currentValue = newValue;
        }

        public void Start(string synchronizerName)
        {
            this.synchronizerName = synchronizerName;
            // ShowDialog returns only after Stop, so the taskbar progress is switched on before it.
            var handle = new WindowInteropHelper(Owner ?? this).Handle;
            Windows7Taskbar.SetProgressState(handle, ThumbnailProgressState.Normal);
            ShowDialog();
        }

        public void Stop()
        {
            var handle = new WindowInteropHelper(Owner ?? this).Handle;
            Windows7Taskbar.SetProgressState(handle, ThumbnailProgressState.NoProgress);
            Close();
        }

        public void ShowError(string error)
        {
            System.Windows.Forms.MessageBox.Show(error);
        }

        public void ReportSectionCount(int maxSectionsNewValue)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new NotifyEventHandler<int>(ReportSectionCount), maxSectionsNewValue);
                return;
            }

            maxSections = maxSectionsNewValue;
            // For example, 4 sections give a bar range of 0 to 40.
            ProgressBar.Maximum = maxSections*stepsPerSection;
        }

        public void ReportProgressSection(string section, int maximum)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new NotifyEventHandler<string, int>(ReportProgressSection), section, maximum);
                return;
            }

            // Incremented before use, so the first section begins at bar value 0.
            sectionCount++;

            // A zero or negative maximum becomes 1, so ReportProgress never divides by zero.
            if (maximum <= 0)
            {
                maximum = 1;
            }

            if (synchronizerName != null)
            {
                LabelSection.Content = synchronizerName + @": "  + ExtensionHelper.GetTranslation(section);
            }
            else
            {
                LabelSection.Content = ExtensionHelper.GetTranslation(section);
            }

            maxSectionValue = maximum;
            // Jumps the bar to the start of the new section, such as 30 for the fourth section.
            ProgressBar.Value = sectionCount*stepsPerSection;

            //set windows 7 progress
            var handle = new WindowInteropHelper(Owner ?? this).Handle;
            Windows7Taskbar.SetProgressValue(handle, (ulong) ProgressBar.Value, (ulong) ProgressBar.Maximum);
        }

        public void ReportUserInput()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new NotifyEventHandler(ReportUserInput));
                return;
            }

            //set windows 7 progress
            var handle = new WindowInteropHelper(Owner ?? this).Handle;
            // Paused stays on until a later ReportProgress changes the value.
            Windows7Taskbar.SetProgressState(handle, ThumbnailProgressState.Paused);
            ProgressBar.IsEnabled = false;
            paused = true;
        }

        #endregion
    }
}
