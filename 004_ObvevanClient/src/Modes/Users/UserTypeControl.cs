/*
 * A 16×16 image that shows one of three icons, chosen by its Type dependency property. The bitmaps
 * are loaded once in the static constructor and shared by every instance. The property-changed
 * callback and the instance constructor both call DoChange to set Source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Users
{
    public class UserTypeControl : Image
    {
        private static readonly BitmapSource imageManager;
        private static readonly BitmapSource imageContact;
        private static readonly BitmapSource imageFree;

        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(UserType), typeof(UserTypeControl),
                                        new PropertyMetadata((UserType)0, DoChangeType));

        static UserTypeControl()
        {
            imageFree = ExtensionHelper.LoadBitmap("Icons/user_red.ico");
            imageManager = ExtensionHelper.LoadBitmap("Icons/user.ico");
            imageContact = ExtensionHelper.LoadBitmap("Icons/user_suit.ico");
        }

        public UserTypeControl()
        {
            Width = 16;
            Height = 16;
            DoChange();
        }

        public UserType Type
        {
            get { return (UserType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        private static void DoChangeType(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((UserTypeControl)o).DoChange();
        }

        private void DoChange()
        {
            // Free and Manager each have their own icon, and any other value falls to the contact
            // icon.
            switch (Type)
            {
                case UserType.Free:
                    Source = imageFree;
                    break;
                case UserType.Manager:
                    Source = imageManager;
                    break;
                default:
                    Source = imageContact;
                    break;
            }
        }
    }
}
