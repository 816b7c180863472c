/*
 * Small dialog that collects one e-mail address, scaled to the display setting, with a watermark
 * hint in the text box; Mail is read back after it closes.
 */
using System.Windows.Media;
using Obvevan.Client.Properties;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users.Windows
{
    /// <summary>
    /// Interaction logic for AddUserMail.xaml
    /// </summary>
    internal partial class AddUserMail
    {
        internal AddUserMail()
        {
            InitializeComponent();

            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The scaling enum's integer value is a percentage, so 125 gives a zoom of 1.25 on
                // both axes.
                double zoom = (int)ManagerCore.Settings.DisplayScaling / 100.0d;

                adorner.LayoutTransform = new ScaleTransform(zoom, zoom);
            }

            Title = WindowTitles.EMailAdd_Title;
            WatermarkService.SetWatermark(txtMail, WindowTitles.EMailAdd_EMail);

            buttonOk.Content = WindowTitles.Default_Ok;
            buttonCancel.Content = WindowTitles.Default_Cancel;
        }

        public string Mail { get { return txtMail.Text; } }

        private void ButtonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The address format is not checked: any non-empty text is accepted, and empty text
            // closes the dialog as cancelled.
            DialogResult = txtMail.Text.Length != 0;
        }

        private void ButtonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
