using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Settings.Windows;

namespace Obvevan.Client.Modes.Settings
{
    /// <summary>
    /// Interaction logic for ToolsRibbon.xaml
    /// </summary>
    public partial class ToolsRibbon : RibbonBase
    {
        public ToolsRibbon()
        {
            InitializeComponent();

            Title = Resources2.LocalizedText373();
            groupAdvanced.Title = Resources2.LocalizedText312();
            buttonGC.Content = Resources2.LocalizedText337();
            buttonUpdate.Content = Resources2.LocalizedText376();
            buttonAbout.Content = Resources2.LocalizedText309();
            buttonIntegriy.Content = Resources2.LocalizedText314();
            buttonHelp.Content = Resources2.LocalizedText339();
            buttonRequestFeature.Content = Resources2.LocalizedText359();

            tooltipGC.Title = Resources2.LocalizedText337();
            tooltipGC.Description = Resources2.LocalizedText338();
            tooltipUpdate.Title = Resources2.LocalizedText376();
            tooltipUpdate.Description = Resources2.LocalizedText377();
            tooltipAbout.Title = Resources2.LocalizedText309();
            tooltipAbout.Description = Resources2.LocalizedText310();
            tooltipIntegrity.Title = Resources2.LocalizedText343();
            tooltipIntegrity.Description = Resources2.LocalizedText344();
            tooltipHelp.Title = Resources2.LocalizedText339();
            tooltipHelp.Description = Resources2.LocalizedText340();
            tooltipRequestFeature.Title = Resources2.LocalizedText359();
            tooltipRequestFeature.Description = Resources2.LocalizedText360();
        }

        /// <summary>
        /// Runs a forced collection, waits for queued finalizers, then collects again so that
        /// objects released by those finalizers are reclaimed in the same click.
        /// </summary>
        private void ButtonGcClick(object sender, RoutedEventArgs e)
        {
            GC.Collect(3, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private void ButtonAboutClick(object sender, RoutedEventArgs e)
        {
            var window = new AboutWindow();
            window.ShowDialog();
        }

        private void ButtonUpdateClick(object sender, RoutedEventArgs e)
        {
            // The update check is skipped silently when no communicator has been attached to the
            // ribbon yet.
            if (Communicator != null)
            {
                Communicator.CheckForUpdates(true);
            }
        }

        /// <summary>
        /// Messages are generic, so a problem found several times adds the same text once per
        /// occurrence; nothing is shown until every check has run.
        /// </summary>
        private void ButtonIntegrityClick(object sender, RoutedEventArgs e)
        {
            var error = new List<string>();
            foreach (var action in Communicator.TodoManager.GetActions())
            {
                foreach (var reference in action.References)
                {
                    // A reference with a data key must resolve to stored data whose hash equals
                    // the hash recorded on the reference; a null hash on the resolved data is
                    // reported as a missing file rather than as a mismatch.
                    if (reference.DataKey != null)
                    {
                        var referenceData = Communicator.Core.GetReferenceData(reference);
                        if (referenceData.Hashkey == null)
                        {
                            error.Add(Localization.ErrorReportMissingDatafile);
                        }
                        else if (reference.Hashkey != referenceData.Hashkey)
                        {
                            error.Add(Localization.ErrorReportDatafileIntegrityError);
                        }
                    }
                    else if (!string.IsNullOrEmpty(reference.Hashkey))
                    {
                        // A reference without a data key should carry no hash either; a non-empty
                        // hash here means the key was lost while the hash remained.
                        error.Add(Localization.ErrorReportDatafileIntegrityMissingKeyError);
                    }
                }
            }

            // Contact pictures get the same checks as action references, but a missing or
            // mismatching file prompts for that contact, and answering Yes drops the picture
            // reference instead of adding a line to the report.
            foreach (var user in Communicator.UserManager.GetUsers())
            {
                if (user.ImageRaw != null)
                {
                    var reference = user.ImageRaw;
                    if (reference.DataKey != null)
                    {
                        var referenceData = Communicator.Core.GetReferenceData(reference);
                        if (referenceData.Hashkey == null)
                        {
                            if (MessageBox.Show(Localization.ErrorReportMissingDatafile, Localization.ErrorReportDatafileIntegrityErrorForContact + user.Fullname, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                user.ImageRaw = null;
                            }
                        }
                        else if (reference.Hashkey != referenceData.Hashkey
                                 && MessageBox.Show(Localization.ErrorReportDatafileIntegrityError, Localization.ErrorReportDatafileIntegrityErrorForContact + user.Fullname, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            user.ImageRaw = null;
                        }
                    }
                    else if (!string.IsNullOrEmpty(reference.Hashkey))
                    {
                        // Only the missing-key case for contact pictures reaches the summary
                        // report.
                        error.Add(Localization.ErrorReportDatafileIntegrityMissingKeyErrorForContact);
                    }
                }
            }
            
            // Each core item is type-tested against every interface independently, so an item
            // implementing several of them can add several messages; projects and contact groups
            // are compared only against Guid.Empty, the other types also against null.
            foreach (var item in Communicator.Core.Items)
            {
                if (item as IAction != null && (((IAction)item).Id == null || ((IAction)item).Id == Guid.Empty))
                {
                    error.Add(Localization.ErrorReportAction);
                }

                if (item as IActionTemplate != null && (((IActionTemplate)item).Id == null || ((IActionTemplate)item).Id == Guid.Empty))
                {
                    error.Add(Localization.ErrorReportActionTemplate);
                }

                if (item as IProject != null && ((IProject)item).Id == Guid.Empty)
                {
                    error.Add(Localization.ErrorReportProject);
                }

                if (item as IUser != null && (((IUser)item).Id == null || ((IUser)item).Id == Guid.Empty))
                {
                    error.Add(Localization.ErrorReportContact);
                }

                if (item as IUserContactGroup != null && ((IUserContactGroup)item).Id == Guid.Empty)
                {
                    error.Add(Localization.ErrorReportContactGroup);
                }
            }

            if (error.Count > 0)
            {
                // Joins the messages with a newline after each one, so errors A and B produce "A",
                // newline, "B", newline.
                var output = error.Aggregate(
                    string.Empty,
                    (current, currentError) => current + currentError + Environment.NewLine);
                MessageBox.Show(output, Localization.IntegrityReport);
            }
            else
            {
                // An empty list still produces a report, so the user gets confirmation that no
                // problem was found.
                MessageBox.Show(Localization.ErrorReportNoErrors, Localization.IntegrityReport);
            }
        }

        private void ButtonHelpClick(object sender, RoutedEventArgs e)
        {
            // Hands the address to the operating system shell, which opens it with the default
            // handler for that kind of address.
            System.Diagnostics.Process.Start(Constants.UrlHelp);
        }

        private void ButtonRequestFeatureClick(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(Constants.UrlSuggestFeature);
        }
    }
}
