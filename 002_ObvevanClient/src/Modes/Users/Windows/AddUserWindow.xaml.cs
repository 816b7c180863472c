/*
 * Dialog for creating a contact. The user-details control edits a fresh IContact from
 * InstanceCreator and shares the communicator's tags, while the two name boxes are read directly.
 * When OK is pressed with at least one name, the contact's fields are copied into this window's
 * properties and any selected picture is stored as a new image reference. The caller then reads
 * everything from the window after ShowDialog. Closing the window disposes the details control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Properties;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Windows
{
    /// <summary>
    /// Interaction logic for AddUserWindow.xaml
    /// </summary>
    internal partial class AddUserWindow
    {
        internal AddUserWindow(ClientCommunicator communicator)
        {
            InitializeComponent();

            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                double zoom = (int) ManagerCore.Settings.DisplayScaling/100.0d;

                adorner.LayoutTransform = new ScaleTransform(zoom, zoom);
            }


            Title = WindowTitles.UserAdd_Title;
            Init();

            userDetails.CreateReferenceForContactImage = false;
            // The cast requires communicator.Tags to be an ObservableCollection<ITag>; any other
            // collection type throws InvalidCastException here.
            userDetails.Tags = (System.Collections.ObjectModel.ObservableCollection<ITag>)communicator.Tags;
            userDetails.Communicator = communicator;
            // The details control edits this new, empty contact; its values come back in
            // ButtonOkClick.
            userDetails.Item =InstanceCreator.Create<IContact>();
        }



        /// <summary>
        /// The names are read live from the text boxes, while the properties below stay at their
        /// defaults until OK succeeds.
        /// </summary>
        public string Firstname { get { return txtFirstname.Text; } }
        public string Lastname { get { return  txtLastname.Text; } }

        public IEnumerable<string> EMails{get;set;}

        public IEnumerable<ITag> Tags { get; set; }
        public string PrivatePhone { get; set; }
        public string PrivateFax { get; set; }
        public string BusinessPhone { get; set; }
        public string BusinessFax { get; set; }
        public string MobilePhone { get; set; }
        public string Company { get; set; }
        public IReference ImageRaw { get; set; }
        public ActionPriorityType Priority { get; set; }
        public DateTime LastContact { get; set; }

        private void Init()
        {
            WatermarkService.SetWatermark(txtFirstname, WindowTitles.UserAdd_Firstname);
            WatermarkService.SetWatermark(txtLastname, WindowTitles.UserAdd_Lastname);

            buttonOk.Content = WindowTitles.Default_Ok;
            buttonCancel.Content = WindowTitles.Default_Cancel;

            image1.ToolTip = WindowTitles.UserAdd_Firstname_Info;
            image2.ToolTip = WindowTitles.UserAdd_Lastname_Info;
        }


        private void ButtonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Either name is enough: a last name alone or a first name alone passes, and only both
            // empty fails.
            bool allInputOk = (txtLastname.Text.Length != 0 || txtFirstname.Text.Length != 0);


            if (allInputOk)
            {
                // The edited contact's values are copied out one by one, so the caller never needs
                // the details control, which is disposed on close.
                var contact = (IContact)userDetails.Item;
                EMails = contact.EMails;
                Tags = contact.Tags;
                PrivatePhone = contact.PrivatePhone;
                PrivateFax = contact.PrivateFax;
                BusinessPhone = contact.BusinessPhone;
                BusinessFax = contact.BusinessFax;
                MobilePhone = contact.MobilePhone;
                Company = contact.Company;
                Priority = contact.Priority;
                LastContact = contact.LastContact;

                //ImageRaw
                if (userDetails.SelectedImage!=null)
                {
                    // A fresh reference stamped with the current local time; SetReferenceData then
                    // stores the chosen image's data under it through the communicator's core.
                    ImageRaw = new Reference
                                   {
                                       Type = ReferenceType.Copy,
                                       Source = ReferenceSource.Image,
                                       Date = DateTime.Now
                                   };
                    userDetails.Communicator.Core.SetReferenceData(ImageRaw,userDetails.SelectedImage);
                }
            }

            // Without a name the window closes as cancelled, as no contact can be made from it.
            DialogResult = allInputOk;
        }

        private void ButtonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // The details control is disposed with the window, so its values must already have
            // been copied out in ButtonOkClick.
            userDetails.Dispose();

        }

    }
}
