using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Windows;
using Obvevan.Client.Windows;
using Obvevan.Core;
using Obvevan.Core.Synchronizer;

namespace Obvevan.Client
{
    /// <summary>
    /// The GUI side of the core: the core's calls run on the dispatcher of the thread that created
    /// this instance, and its questions, conflicts, progress and warnings are shown in windows.
    /// </summary>
    internal class ClientCommunicator : CommunicatorBase
    {
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        /// <param name="getPassword">Asks for the password of a store; null selects the default store.</param>
        internal ClientCommunicator(Func<string, SecureString> getPassword) : base(getPassword)
        {
        }

        /// <summary>
        /// An observable collection, so that lists can bind the tags directly.
        /// </summary>
        protected override IObservableListEx<ITag> CreateTagList()
        {
            return new ObservableCollectionEx<ITag>();
        }

        /// <summary>
        /// The warning holds one translation key per line.
        /// </summary>
        protected override void ManagerCoreReportWarning(string warningTranslationKey)
        {
            string text = string.Join(Environment.NewLine, warningTranslationKey.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(ExtensionHelper.GetTranslation));
            BeginInvoke(new System.Action(() => MessageBox.Show(text, Properties.Resources.GeneralAppMessageTitle, MessageBoxButton.OK, MessageBoxImage.Warning)), null);
        }

        protected override object Invoke(Delegate method, object[] objects)
        {
            return dispatcher.CheckAccess() ? method.DynamicInvoke(objects) : dispatcher.Invoke(method, objects);
        }

        protected override void BeginInvoke(Delegate method, object[] objects)
        {
            dispatcher.BeginInvoke(method, objects);
        }

        protected override bool AskUserToContinue(string text)
        {
            return MessageBox.Show(text.GetTranslation(), Properties.Resources.GeneralAppMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// The user decides each conflict; false cancels the synchronisation.
        /// </summary>
        protected override bool Configure(ISynchronizer synchronizer, IEnumerable<SynchronisationConflict> conflicts)
        {
            return new ActionSynchronizationWindow(synchronizer, conflicts).ShowDialog() == true;
        }

        /// <summary>
        /// Offers a newer version for download and starts its setup if the publisher of this program
        /// signed it.
        /// </summary>
        protected override void UpdateCheckFinished(bool reportIfUpToDate)
        {
            string title = Properties.Resources.GeneralAppMessageTitle;
            if (updater.IsInformationValid() && updater.IsNewVersionAvailable())
            {
                Version version = updater.IsNewBetaAvailable() ? updater.BetaVersion : updater.Version;
                if (!updater.IsUpdatePossible())
                {
                    MessageBox.Show(string.Format("UpdateAvailableManual".GetTranslation(), version), title);
                }
                else if (MessageBox.Show(string.Format("UpdateAvailable".GetTranslation(), version), title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    string setup = updater.DownloadUpdate(Path.GetTempPath());
                    if (IsTrusted(setup))
                    {
                        System.Diagnostics.Process.Start(setup);
                    }
                    else
                    {
                        MessageBox.Show("UpdateNotTrusted".GetTranslation(), title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            else if (reportIfUpToDate)
            {
                MessageBox.Show((updater.IsInformationValid() ? "UpdateUpToDate" : "UpdateCheckFailed").GetTranslation(), title);
            }
        }

        /// <summary>
        /// Trusted is a file signed by the one that signed this program.
        /// </summary>
        protected override bool IsTrusted(string filename)
        {
            try
            {
                X509Certificate own = X509Certificate.CreateFromSignedFile(Assembly.GetExecutingAssembly().Location);
                X509Certificate signer = X509Certificate.CreateFromSignedFile(filename);
                return own.Subject == signer.Subject;
            }
            catch (CryptographicException)
            {
                // One of the two files is not signed.
                return false;
            }
        }

        protected override IProgressWindow CreateProgressWindow()
        {
            // A window can own another only once it has been shown.
            Window owner = Application.Current != null ? Application.Current.MainWindow : null;
            return new ProgressWindow(owner != null && new WindowInteropHelper(owner).Handle != IntPtr.Zero ? owner : null);
        }
    }
}
