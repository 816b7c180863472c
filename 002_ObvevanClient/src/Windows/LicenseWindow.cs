/*
 * Modal license dialog that fills its title, prompt, license text and buttons from localized
 * messages; Agree and Decline close it with DialogResult true or false for the caller of
 * ShowDialog.
 */
using System.Windows;

namespace Obvevan.Client.Windows
{
    partial class LicenseWindow
    {
        internal LicenseWindow()
        {
            InitializeComponent();

            Title = Context.Msg("wi:about-license");
            lblReadCarefully.Content = Context.Msg("wi:about-license-read");
            txtLicense.Text = Context.Msg("wi:about-license-text");
            buttonAgree.Content = Context.Msg("wi:about-license-agree");
            buttonDecline.Content = Context.Msg("wi:about-license-decline");
        }

        void ButtonAgreeClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns this value, so the caller treats true as acceptance.
            DialogResult = true;
            Close();
        }

        void ButtonDeclineClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

    }
}
