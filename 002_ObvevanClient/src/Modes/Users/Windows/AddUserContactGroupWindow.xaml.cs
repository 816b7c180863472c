/*
 * Dialog that asks for a contact-group name and a days-per-contact number, and reports them
 * through TagTitle and DaysPerContact after it closes. One constructor prefills the name from an
 * existing group and applies display scaling; the other takes a plain name. Both end in Init,
 * which sets the help texts, button captions, a default of 1 day and the name.
 */
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Properties;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Windows
{
    /// <summary>
    /// Interaction logic for AddUserContactGroupWindow.xaml
    /// </summary>
    internal partial class AddUserContactGroupWindow
    {
        private readonly IContactGroup editedGroup;


        private readonly IContactGroup group;

        internal AddUserContactGroupWindow(IContactGroup editedGroup, ClientCommunicator communicator)
        {
            InitializeComponent();

            // The enum's integer value is read as a percentage, so 150 gives a zoom of 1.5. At
            // Scaling100 no transform is set.
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                double zoom = (int)ManagerCore.Settings.DisplayScaling / 100.0d;

                adorner.LayoutTransform = new ScaleTransform(zoom, zoom);
            }

            Title = WindowTitles.UserContactGroupAdd_Title;

            //set the group that is being edited
            this.editedGroup = editedGroup;

            // The edited group supplies the initial name.
            group = new UserContactGroup();
            // editedGroup must not be null here, as its Title is read.
            Init(editedGroup.Title);
        }

        internal AddUserContactGroupWindow(string tagName, ClientCommunicator communicator)
        {
            InitializeComponent();

            Title = WindowTitles.UserContactGroupAdd_Title;

            group = new UserContactGroup();
            Init(tagName);
        }

        /// <summary>
        /// Read live from the text box, so it holds whatever was typed, even after the dialog was
        /// cancelled.
        /// </summary>
        public string TagTitle { get { return textBoxName.Text; } }

        public double DaysPerContact
        {
            get
            {
                double doubleDayPerTask = 0;
                // TryParse uses the current culture and leaves 0 when parsing fails, so "abc" or
                // an empty box gives 0 days.
                double.TryParse(txtDaysPerContact.Text, out doubleDayPerTask);
                return doubleDayPerTask;
            }
        }

        private void Init(string tagName)
        {
            HelpProvider.SetHelp(WindowTitles.UserContactGroup, WindowTitles.UserContactGroupName_Info, WindowTitles.UserContactGroup, image1, textBoxName);
            HelpProvider.SetHelp(WindowTitles.UserDayPerContactGroup, WindowTitles.UserDayPerContactGroup_Info, WindowTitles.UserDayPerContactGroup, image2, txtDaysPerContact);


            //default conditional value
            txtDaysPerContact.Text = "1";

            buttonOk.Content = WindowTitles.Default_Ok;
            buttonCancel.Content = WindowTitles.Default_Cancel;

            textBoxName.Text = tagName;
        }

        private void ButtonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // In a dialog, setting DialogResult closes the window, so an empty name closes it as
            // cancelled rather than keeping it open.
            DialogResult = textBoxName.Text.Length != 0;
        }

        private void ButtonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

    }
}
