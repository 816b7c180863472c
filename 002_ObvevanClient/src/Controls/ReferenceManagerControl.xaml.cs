/*
 * Lets the user attach references to files, web addresses and Outlook mails, by dropping them on
 * the control, browsing, or clicking the drop hint, and keeps each one either as a link or as an
 * embedded copy. The control keeps its own observable referencesList, which listBoxReferences
 * shows. Every change to it is mirrored back into the list given through the References dependency
 * property, and setting that property rebuilds referencesList from it. Embedded bytes are stored,
 * read and removed through Communicator.Core, so Communicator must be set before any copy, remove,
 * save or open-copy action. Each action that changes the list ends with UpdateReferences, which
 * rebinds the list box and switches between the drop hint and the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FileInfo=System.IO.FileInfo;
using File=System.IO.File;
using Outlook=Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Odyssey.Controls;
using System.Text;
using System.IO;
using Obvevan.Addins.Sdk;
using Obvevan.Core.Poco;
using Process = System.Diagnostics.Process;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Interaction logic for ReferenceManagerControl.xaml
    /// </summary>
    internal partial class ReferenceManagerControl
    {
        /// <summary>
        /// Registers References with no default value; whenever it is given a new list,
        /// ReferencesChanged copies that list into referencesList.
        /// </summary>
        public static readonly DependencyProperty ReferencesProperty = DependencyProperty.Register("References",
                                                                                                   typeof(
                                                                                                       IList
                                                                                                       <
                                                                                                           IReference
                                                                                                           >),
                                                                                                   typeof(
                                                                                                       ReferenceManagerControl
                                                                                                       ),
                                                                                                   new PropertyMetadata
                                                                                                       (null,
                                                                                                        ReferencesChanged));
        /// <summary>
        /// Working copy bound to the list box; every add and remove lands here first, and
        /// ListChanged then copies the whole list back into References.
        /// </summary>
        private readonly ObservableCollection<IReference> referencesList;

        /// <summary>
        /// Shared by all instances: raised by every constructor and lowered by the finalizer, so it
        /// counts controls created and not yet finalized.
        /// </summary>
        private static int count;

        public ReferenceManagerControl()
        {
            InitializeComponent();

            referencesList = new ObservableCollectionEx<IReference>();
            // Subscribed from the start, so references added by the drop and browse handlers reach
            // any bound References list.
            referencesList.CollectionChanged += ListChanged;
            // The hint text is shown in place of the list while the list is empty; see
            // UpdateReferences.
            txtDropTarget.Text = Strings.clickOrDrag;

            HelpProvider.SetHelp(Strings.ReferenceManagerControl, Strings.help_References, null,
                                 imageReferences, this);

            // Each ribbon button gets a title and a help description as its tooltip.
            buttonToggle.ToolTip = new RibbonToolTip
                                   {
                                       Title = Strings.tooltip_toggle_link,
                                       Description = Strings.tooltip_toggle_link_help
                                   };
            buttonBrowse.ToolTip = new RibbonToolTip
                                   {
                                       Title = Strings.tooltip_browse_files,
                                       Description = Strings.tooltip_browse_files_help
                                   };
            buttonOpen.ToolTip = new RibbonToolTip
                                 {
                                     Title = Strings.tooltip_open_file,
                                     Description = Strings.tooltip_open_file_help
                                 };
            buttonRemove.ToolTip = new RibbonToolTip
                                   {
                                       Title = Strings.tooltip_remove_reference,
                                       Description = Strings.tooltip_remove_reference_help
                                   };
            buttonSave.ToolTip = new RibbonToolTip
                                 {
                                     Title = Strings.tooltip_save_file,
                                     Description = Strings.tooltip_save_file_help
                                 };

            count++;
        }

        ~ReferenceManagerControl()
        {
            count--;
        }

        /// <summary>
        /// The embed, remove, save and open-copy paths use Communicator.Core directly, so this must
        /// be assigned before any of them runs.
        /// </summary>
        internal Communicator Communicator { private get; set; }

        /// <summary>
        /// Outside code sets the list, and ListChanged then updates that same list in place as the
        /// user edits.
        /// </summary>
        internal IList<IReference> References
        {
            private get { return (IList<IReference>)GetValue(ReferencesProperty); }
            set { SetValue(ReferencesProperty, value); }
        }

        private static void ReferencesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ReferenceManagerControl)d;
            // The handler is detached because References already returns the new list at this
            // point: Clear below would otherwise fire ListChanged, which clears that same list,
            // and the loop would then copy nothing.
            control.referencesList.CollectionChanged -= control.ListChanged;

            var list = e.NewValue as IList<IReference>;
            control.referencesList.Clear();
            // A null list leaves the control empty.
            if (list != null)
            {
                foreach (IReference reference in list)
                {
                    control.referencesList.Add(reference);
                }
            }

            control.UpdateReferences();
            // Re-attached only after the copy, so loading a list never writes back into it.
            control.referencesList.CollectionChanged += control.ListChanged;
        }

        /// <summary>
        /// Rewrites References in full on every change: adding one item to a list of 3 clears it
        /// and adds all 4 again. With no bound list, the change stays in referencesList only.
        /// </summary>
        private void ListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (References != null)
            {
                References.Clear();
                foreach (IReference reference in referencesList)
                {
                    References.Add(reference);
                }
            }
        }

        private void ListBoxDrop(object sender, DragEventArgs e)
        {
            // Holding Ctrl while dropping embeds the data as a copy; otherwise only a link is
            // stored.
            bool forceImport = (e.KeyStates & DragDropKeyStates.ControlKey) > 0;
            // Dropped files are checked first, then plain text taken as a URL, then the
            // FileGroupDescriptor format, which is handled as an Outlook drag.
            var filenames = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (filenames != null)
            {
                foreach (string filename in filenames)
                {
                    if (forceImport)
                        AddFileReference(filename);
                    else
                        AddFileReferenceLink(filename);
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                var url = e.Data.GetData(DataFormats.Text) as string;
                if (forceImport)
                    AddWebsiteReference(url);
                else
                    AddWebsiteReferenceLink(url);
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                // The dropped data itself is not read: the mails come from the current selection
                // of Outlook's active explorer, and any selected item that is not a mail is
                // skipped.
                var app = new Outlook.ApplicationClass();

                // Outlook collections are indexed from 1, hence the bounds 1 to Count.
                for (int i = 1; i <= app.ActiveExplorer().Selection.Count; i++)
                {
                    var itemObject = (app.ActiveExplorer().Selection[i]);
                    if (itemObject is Outlook.MailItem)
                    {
                        var item = itemObject as Outlook._MailItem;
                        if (forceImport)
                        {
                            // The mail is saved in MSG format to MessageText.txt under the current
                            // working directory, read back whole and deleted, so only its bytes
                            // reach Communicator.Core.
                            string tempMessage = System.IO.Path.GetFullPath("MessageText.txt");
                            item.SaveAs(tempMessage, Outlook.OlSaveAsType.olMSG);
                            var fi = new FileInfo(tempMessage);
                            FileStream fs = fi.OpenRead();
                            var dataBuffer = new byte[fi.Length];
                            fs.Read(dataBuffer, 0, dataBuffer.Length);
                            fs.Close();
                            fi.Delete();

                            // The embedded copy of a mail is marked Copy, which is the same type
                            // used for any stored file bytes. Location keeps the EntryID so that
                            // it can later be reopened in Outlook.
                            var newReference = new Core.Poco.Reference
                                               {
                                                   Title = item.Subject,
                                                   Location = item.EntryID,
                                                   Date = DateTime.Now,
                                                   Source = Addins.Sdk.ReferenceSource.Outlook,
                                                   Type = Addins.Sdk.ReferenceType.Copy,
                                               };
                            Communicator.Core.SetReferenceData(newReference, dataBuffer);
                            referencesList.Add(newReference);
                        }
                        else
                        {
                            // A linked mail stores only its EntryID, so opening it later depends
                            // on Outlook still finding that item.
                            var newReference = new Core.Poco.Reference
                                               {
                                                   Title = item.Subject,
                                                   Location = item.EntryID,
                                                   Date = DateTime.Now,
                                                   Source = Addins.Sdk.ReferenceSource.Outlook,
                                                   Type = Addins.Sdk.ReferenceType.Link,
                                               };
                            referencesList.Add(newReference);
                        }
                        // Closes the item with olDiscard, dropping any unsaved changes to it.
                        item.Close(Outlook.OlInspectorClose.olDiscard);
                    }
                }
            }
            // Runs in every branch, including a drop that matched no format.
            UpdateReferences();
        }

        /// <summary>
        /// The URL serves as both title and location; RunReference later passes Location to
        /// Process.Start.
        /// </summary>
        private void AddWebsiteReferenceLink(string website)
        {
            var newReference = new Core.Poco.Reference
                               {
                                   Title = website,
                                   Location = website,
                                   Date = DateTime.Now,
                                   Source = Addins.Sdk.ReferenceSource.Website,
                                   Type = Addins.Sdk.ReferenceType.Link,
                               };
            referencesList.Add(newReference);
        }

        private static void AddWebsiteReference(string website)
        {
            throw new NotSupportedException("website: " + website);
        }

        /// <summary>
        /// Starts as a Copy and falls back to a Link when LoadFile returns null, so an unreadable
        /// file is still referenced by its path. Data is stored only in the Copy case, and Date
        /// comes from the file's creation time.
        /// </summary>
        private void AddFileReference(string filename)
        {
            var fi = new FileInfo(filename);

            var newReference = new Core.Poco.Reference
                               {
                                   Title = fi.Name,
                                   Location = filename,
                                   Date = fi.CreationTime,
                                   Source = Addins.Sdk.ReferenceSource.File,
                                   Type = Addins.Sdk.ReferenceType.Copy,
                               };
            byte[] inputdata = LoadFile(fi);
            if (inputdata == null)
                newReference.Type = Addins.Sdk.ReferenceType.Link;
            else
                Communicator.Core.SetReferenceData(newReference, inputdata);

            referencesList.Add(newReference);
        }

        /// <summary>
        /// Records only the path; nothing is stored through Communicator.Core.
        /// </summary>
        private void AddFileReferenceLink(string filename)
        {
            var fi = new FileInfo(filename);

            var newReference = new Core.Poco.Reference
                               {
                                   Title = fi.Name,
                                   Location = filename,
                                   Date = fi.CreationTime,
                                   Source = Addins.Sdk.ReferenceSource.File,
                                   Type = Addins.Sdk.ReferenceType.Link,
                               };
            referencesList.Add(newReference);
        }

        private void ButtonRemoveClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied first because removing items from referencesList also
            // changes SelectedItems during the loop. RemoveReferenceData is called for every
            // selected reference, links included.
            var references = new ArrayList(listBoxReferences.SelectedItems);
            foreach (IReference reference in references)
            {
                Communicator.Core.RemoveReferenceData(reference);
                referencesList.Remove(reference);
            }
            UpdateReferences();
        }

        private void ButtonBrowseClick(object sender, RoutedEventArgs e)
        {
            // Multiselect keeps its default of false, so FileNames holds one path, and browsed
            // files are always added as links.
            var openDialog = new OpenFileDialog();
            bool? dialogResult = openDialog.ShowDialog();
            if (dialogResult == true && dialogResult.HasValue)
            {
                foreach (string filename in openDialog.FileNames)
                {
                    AddFileReferenceLink(filename);
                }
            }
            // Refreshes even when the dialog is cancelled.
            UpdateReferences();
        }

        private void ButtonToggleClick(object sender, RoutedEventArgs e)
        {
            // References are changed in place, not removed, so SelectedItems can be enumerated
            // directly here.
            foreach (IReference reference in listBoxReferences.SelectedItems)
            {
                ToggleReferenceType(reference);
            }
            UpdateReferences();
        }

        /// <summary>
        /// Switches only File references between Link and embedded Copy. Website and Outlook
        /// references are left unchanged. If the file is unreadable, the reference stays a Link.
        /// </summary>
        private void ToggleReferenceType(IReference reference)
        {
            if (reference.Type == Addins.Sdk.ReferenceType.Link)
            {
                if (reference.Source == Addins.Sdk.ReferenceSource.File)
                {
                    byte[] loadFile = LoadFile(new FileInfo(reference.Location));
                    // Marked Copy before the data is stored, so SetReferenceData already sees the
                    // reference as a copy.
                    reference.Type = Addins.Sdk.ReferenceType.Copy;

                    if (loadFile == null)
                        reference.Type = Addins.Sdk.ReferenceType.Link;
                    else
                        Communicator.Core.SetReferenceData(reference, loadFile);
                }
            }
            else
            {
                if (reference.Source == Addins.Sdk.ReferenceSource.File)
                {
                    // Stored data is removed before the type goes back to Link.
                    Communicator.Core.RemoveReferenceData(reference);
                    reference.Type = Addins.Sdk.ReferenceType.Link;
                }
            }
        }

        private void UpdateReferences()
        {
            // Clearing and resetting ItemsSource makes the list box regenerate its items, which
            // picks up Type changes made in place on existing references.
            listBoxReferences.ItemsSource = null;
            listBoxReferences.ItemsSource = referencesList;

            // Empty list: the hint is visible and the list collapsed. Otherwise the hint is
            // Hidden, which keeps its layout space, and the list is shown.
            if (referencesList == null || referencesList.Count == 0)
            {
                txtDropTarget.Visibility = Visibility.Visible;
                listBoxReferences.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtDropTarget.Visibility = Visibility.Hidden;
                listBoxReferences.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Reads the whole file into an array sized from the stream length. Any exception, such as
        /// a missing or locked file, yields null, which callers treat as a reason to keep the
        /// reference a link.
        /// </summary>
        private static byte[] LoadFile(FileInfo fi)
        {
            try
            {
                FileStream fileStream = fi.OpenRead();
                var inputData = new byte[fileStream.Length];
                fileStream.Read(inputData, 0, (int)fileStream.Length);
                fileStream.Close();
                return inputData;
            }
            catch
            {
                return null;
            }
        }

        private void ButtonOpenClick(object sender, RoutedEventArgs e)
        {
            RunReference();
        }

        private void ButtonSaveClick(object sender, RoutedEventArgs e)
        {
            // Only Copy references can be saved. Each one gets its own save dialog prefilled with
            // its title, and Link references are skipped without notice.
            foreach (IReference reference in listBoxReferences.SelectedItems)
            {
                if (reference.Type == Addins.Sdk.ReferenceType.Copy)
                {
                    var sfd = new SaveFileDialog {FileName = reference.Title};
                    bool? b = sfd.ShowDialog();

                    if (b == true && b.HasValue)
                    {
                        using (ReferenceData data = Communicator.Core.GetReferenceData(reference))
                        {
                            var fi = new FileInfo(sfd.FileName);
                            // Create overwrites an existing file of that name.
                            using (FileStream sr = fi.Create())
                                sr.Write(data.Data, 0, data.Data.Length);
                        }
                    }
                }
            }
        }

        private void ListBoxReferencesMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RunReference();
        }

        /// <summary>
        /// Opens only SelectedItem, the first selection, even when several are selected; with no
        /// selection nothing happens.
        /// </summary>
        private void RunReference()
        {
            var reference = listBoxReferences.SelectedItem as IReference;
            if (reference == null)
                return;

            switch (reference.Source)
            {
                case ReferenceSource.File:
                    // A linked file is started with its default handler only if it still exists;
                    // otherwise nothing happens.
                    if (reference.Type == Addins.Sdk.ReferenceType.Link)
                    {
                        if (File.Exists(reference.Location))
                            Process.Start(reference.Location);
                    }
                    else
                    {
                        // Embedded data is written to the temp folder under the original file
                        // name, and that file is deleted after the opened process exits.
                        // WaitForExit blocks the UI thread until then. If Process.Start returns
                        // null, the file went to a process already running, so it is kept for it.
                        string tempFile = null;
                        try
                        {
                            string filename = Path.GetFileName(reference.Location);
                            if (filename != null)
                            {
                                tempFile = Path.Combine(Path.GetTempPath(), filename);
                                using (ReferenceData data = Communicator.Core.GetReferenceData(reference))
                                    File.WriteAllBytes(tempFile, data.Data);
                                Process process = Process.Start(tempFile);
                                if (process != null)
                                    process.WaitForExit();
                                else
                                    tempFile = null;
                            }
                        }
                        catch
                        {
                            // Any failure while writing or starting the temp file shows the
                            // location, and the finally block still tries the deletion.
                            System.Windows.MessageBox.Show(Strings.cannotOpenReference + reference.Location);
                        }
                        finally
                        {
                            try
                            {
                                // Deletion errors are ignored.
                                if (tempFile != null)
                                    File.Delete(tempFile);
                            }
                            catch
                            {
                            }
                        }
                    }
                    break;
                case ReferenceSource.Website:
                    if (reference.Type == Addins.Sdk.ReferenceType.Link)
                    {
                        // The URL is handed to the shell, which opens it with its default handler.
                        Process.Start(reference.Location);
                    }
                    else
                    {
                        // Website references open only as links; any other type throws with
                        // Strings.not_supported_website_refence_type.
                        throw new Exception(Strings.not_supported_website_refence_type);
                    }
                    break;
                case ReferenceSource.Outlook:
                    OpenReferenceInOutlook(reference);
                    break;
            }
        }

        /// <summary>
        /// Looks the mail up by the EntryID kept in Location and shows it non-modally. If no mail
        /// comes back, a link only reports the location. A copy instead shows its stored bytes
        /// decoded as ASCII in a message box titled with the failure, and if reading them fails
        /// only the failure is shown.
        /// </summary>
        private void OpenReferenceInOutlook(IReference reference)
        {
            var outlook = new Outlook.ApplicationClass();
            // The as cast gives null for items that are not mails, which sends them to the
            // fallback below.
            var item = outlook.Session.GetItemFromID(reference.Location, System.Type.Missing) as Outlook.MailItem;
            if (item != null)
            {
                item.Display(false);
            }
            else
            {
                if (reference.Type == Addins.Sdk.ReferenceType.Link)
                {
                    System.Windows.MessageBox.Show(Strings.cannotOpenReference + reference.Location);
                }
                else
                {
                    try
                    {
                        var encoding = new ASCIIEncoding();
                        var msg = encoding.GetString(Communicator.Core.GetReferenceData(reference).Data);
                        System.Windows.MessageBox.Show(msg,
                                                       Strings.cannotOpenReference + reference.Location);
                    }
                    catch (Exception)
                    {
                        System.Windows.MessageBox.Show(Strings.cannotOpenReference + reference.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the drop hint opens the file browser, but only while the list box has no items.
        /// </summary>
        private void DropTargetMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!listBoxReferences.HasItems)
                ButtonBrowseClick(sender, e);
        }
    }
}
