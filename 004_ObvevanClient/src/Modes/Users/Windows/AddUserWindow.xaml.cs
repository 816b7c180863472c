/*
 * A dialog that asks for a new user's first and last name. OK returns true when either field has
 * text, and callers read the raw strings from Firstname and Lastname. The layout is scaled when
 * the display setting is not 100%.
 */
using System.Windows;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Users.Windows
{
    partial class AddUserWindow
    {

        internal AddUserWindow()
        {
            InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The factor is the setting's numeric value divided by 100.0, for example 150
                // gives 1.5.
                var resizeFactor = (int)ManagerCore.Settings.DisplayScaling / 100.0;
                adorner.LayoutTransform = new System.Windows.Media.ScaleTransform(resizeFactor, resizeFactor);
            }
            Title = Resources2.LocalizedText079();
            Init();
        }


        public string Firstname
        {
            get { return txtFirstname.Text; }
        }

        public string Lastname
        {
            get { return txtLastname.Text; }
        }

        private void Init()
        {
            WatermarkService.SetWatermark(txtFirstname, Resources2.LocalizedText080());
            WatermarkService.SetWatermark(txtLastname, Resources2.LocalizedText081());
            buttonOk.Content = Resources2.LocalizedText061();
            buttonCancel.Content = Resources2.LocalizedText060();

            image1.ToolTip = Resources2.LocalizedText279();
            image2.ToolTip = Resources2.LocalizedText277();
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // One name is enough: a last name alone, or a first name alone, closes the dialog with
            // true.
            DialogResult = txtLastname.Text.Length != 0 || txtFirstname.Text.Length != 0;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
