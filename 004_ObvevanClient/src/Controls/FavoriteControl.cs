using System.Windows.Media;

namespace Obvevan.Client.Controls
{
    using System.Windows;

    /// <summary>
    /// Star button whose image follows Checked, with the light image when unchecked.
    /// </summary>
    public class FavoriteControl : SmallButton
    {
        public static readonly DependencyProperty CheckedProperty;
        private static readonly System.Windows.Media.Imaging.BitmapSource imageActive;
        private static readonly System.Windows.Media.Imaging.BitmapSource imageInactive;

        static FavoriteControl()
        {
            // Defaults to false. Every change refreshes the image through CheckedChanged.
            CheckedProperty = DependencyProperty.Register(
              "Checked", 
              typeof(bool), 
              typeof(FavoriteControl),
              new PropertyMetadata(false, CheckedChanged));

            imageActive = ExtensionHelper.LoadBitmap("pack://application:,,,/Resources/Favorite.png");
            imageInactive = ExtensionHelper.LoadBitmap("pack://application:,,,/Resources/Favorite_Light.png");            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteControl"/> class.
        /// </summary>
        public FavoriteControl()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FavoriteControl"/> is checked.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if checked; otherwise, <c>false</c>.
        /// </value>
        public bool Checked
        {
            get
            {
                return (bool)this.GetValue(CheckedProperty);
            }

            set
            {
                this.SetValue(CheckedProperty, value);
            }
        }

        /// <summary>
        /// Handles changes in the Checked property.
        /// </summary>        
        private static void CheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FavoriteControl control = (FavoriteControl)d;
            control.UpdateImage();
        }

        /// <summary>
        /// Gets the image.
        /// </summary>        
        protected override System.Windows.Media.ImageSource GetImage()
        {
            if (!this.Checked)
            {
                return imageInactive;
            }

            return imageActive;
        }


        /// <summary>
        /// Raises the <see cref="BaseButton.Click"/> event.
        /// </summary>
        protected override void OnClick()
        {
            // The base click always runs. The state toggles only when the button is not ReadOnly.
            base.OnClick();
            if (!this.ReadOnly)
            {
                this.Checked = !this.Checked;
            }
        }
    }
}
