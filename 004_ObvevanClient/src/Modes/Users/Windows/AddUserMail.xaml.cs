/*
 * A dialog that asks for one mail address. OK closes it with true only when the text is not empty,
 * with no check of the format, and Mail returns the raw text. The layout is scaled when the
 * display setting is not 100%.
 */
using System.Windows;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Users.Windows
{
    partial class AddUserMail
    {
        internal AddUserMail()
        {
            InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The scaling setting's numeric value over 100.0 gives the factor, so 125 becomes
                // 1.25.
                var resizeFactor = (int)ManagerCore.Settings.DisplayScaling / 100.0;
                adorner.LayoutTransform = new System.Windows.Media.ScaleTransform(resizeFactor, resizeFactor);
            }
            Title = Resources2.LocalizedText076();
            WatermarkService.SetWatermark(txtMail, Resources2.LocalizedText075());
            buttonOk.Content = Resources2.LocalizedText061();
            buttonCancel.Content = Resources2.LocalizedText060();
        }

        public string Mail
        {
            get { return txtMail.Text; }
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // The dialog result is false when the text is empty, so the caller can treat an empty
            // OK like Cancel.
            DialogResult = txtMail.Text.Length != 0;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
