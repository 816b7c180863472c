/*
 * Turns an IReference into an icon for display. The reference's Source selects file, mail or
 * website images, and a Link type selects the linked variant. The six bitmaps are static and
 * loaded once. Any other input yields null, and converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Controls
{
    public class ReferenceImageConverter : IValueConverter
    {
        private static readonly BitmapSource imageFile;
        private static readonly BitmapSource imageFileLink;
        private static readonly BitmapSource imageMail;
        private static readonly BitmapSource imageMailLink;
        private static readonly BitmapSource imageWebsite;
        private static readonly BitmapSource imageWebsiteLink;

        static ReferenceImageConverter()
        {
            imageFile = ExtensionHelper.LoadBitmap(aa.wg(-291672044));
            imageFileLink = ExtensionHelper.LoadBitmap(aa.wg(-291671989));
            imageMail = ExtensionHelper.LoadBitmap(aa.wg(-291671666));
            imageMailLink = ExtensionHelper.LoadBitmap(aa.wg(-291671612));
            imageWebsite = ExtensionHelper.LoadBitmap(aa.wg(-291671802));
            imageWebsiteLink = ExtensionHelper.LoadBitmap(aa.wg(-291671746));
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var reference = value as IReference;
            if (reference != null)
            {
                // Outlook references use the mail icons. A Source outside these three cases drops
                // out of the switch and returns null. For example, Source Website with Type Link
                // gives imageWebsiteLink, and any other Type gives imageWebsite.
                switch (reference.Source)
                {
                    case ReferenceSource.File:
                        if (reference.Type == ReferenceType.Link)
                             return imageFileLink;
                        return imageFile;
                    case ReferenceSource.Outlook:
                        if (reference.Type == ReferenceType.Link)
                            return imageMailLink;
                        return imageMail;
                    case ReferenceSource.Website:
                        if (reference.Type == ReferenceType.Link)
                            return imageWebsiteLink;
                        return imageWebsite;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way, so a binding that uses this converter must not write back to
            // its source.
            throw new NotSupportedException();
        }

        #endregion
    }
}
