/*
 * A dialog for entering a contact group's name and a days-per-contact value. One constructor fills
 * the name from an existing group and scales the layout for the display setting; the other fills
 * it from a given tag name and applies no scaling. OK closes the dialog with true only when the
 * name is not empty, and callers read TagTitle and DaysPerContact afterwards.
 */
using System.Windows;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Users.Windows
{
    partial class AddUserContactGroupWindow
    {
        private readonly IUserContactGroup editedGroup;
        private readonly IUserContactGroup group;

        internal AddUserContactGroupWindow(IUserContactGroup editedGroup, ClientCommunicator communicator)
        {
            InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The enum's numeric value is divided by 100.0, so a value of 150 gives a scale of
                // 1.5 on both axes.
                var resizeFactor = (int)ManagerCore.Settings.DisplayScaling / 100.0;
                adorner.LayoutTransform = new System.Windows.Media.ScaleTransform(resizeFactor, resizeFactor);
            }
            Title = Resources2.LocalizedText074();
            WatermarkService.SetWatermark(textBoxName, Resources2.LocalizedText073());
            this.editedGroup = editedGroup;
            group = new UserContactGroup();
            // editedGroup is dereferenced here, so passing null throws.
            Init(editedGroup.Title, communicator);
        }

        internal AddUserContactGroupWindow(string tagName, ClientCommunicator communicator)
        {
            InitializeComponent();
            Title = Resources2.LocalizedText074();
            WatermarkService.SetWatermark(textBoxName, Resources2.LocalizedText073());
            group = new UserContactGroup();
            Init(tagName, communicator);
        }

        /// <summary>
        /// Returns the raw text, untrimmed; a name made only of spaces still counts as not empty.
        /// </summary>
        public string TagTitle
        {
            get { return textBoxName.Text; }
        }

        /// <summary>
        /// Uses the current culture. Empty or non-numeric text gives 0, because OK checks only the
        /// name.
        /// </summary>
        public double DaysPerContact
        {
            get
            {
                double days;
                double.TryParse(txtDaysPerContact.Text, out days);
                return days;
            }
        }

        private void Init(string tagName, ClientCommunicator communicator)
        {
            buttonOk.Content = Resources2.LocalizedText061();
            buttonCancel.Content = Resources2.LocalizedText060();
            image1.ToolTip = Resources2.LocalizedText279();
            image2.ToolTip = Resources2.LocalizedText277();

            textBoxName.Text = tagName;
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Closing with false (Cancel, or OK with an empty name) tells the caller to ignore the
            // entered values.
            DialogResult = textBoxName.Text.Length != 0;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
