/*
 * A 22 by 24 grid that shows one image either bare, when ReadOnly is set, or inside a flat button
 * that calls OnClick. Subclasses supply the picture through GetImage and react to clicks through
 * OnClick. UpdateImage rebuilds this arrangement each time ReadOnly changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Odyssey.Controls;

namespace Obvevan.Client.Controls
{
    public class SmallButton : Grid
    {
        private readonly Image image;
        private RibbonButton button;
        private bool readOnly;

        internal SmallButton()
        {
            Width = 22;
            Height = 24;
            image = new Image();
            image.Stretch = System.Windows.Media.Stretch.None;
            // This calls the virtual GetImage before any derived constructor body runs, so an
            // override sees derived fields at their defaults here. A new instance is not ReadOnly,
            // so it starts with the button.
            UpdateImage();
        }

        internal bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// The single Image moves between the grid and the button, and a WPF element can have only
        /// one parent, so each branch detaches it from the other holder first. The button is
        /// created once and reused, so its Click handler is attached only once.
        /// </summary>
        protected void UpdateImage()
        {
            image.Source = GetImage();

            if (ReadOnly)
            {
                if (button != null)
                {
                    button.Content = null;
                    if (button.Parent != null)
                        Children.Remove(button);
                }

                if (image.Parent == null)
                    Children.Add(image);
            }
            else
            {
                if (button == null)
                {
                    button = new BaseButton();
                    button.IsFlat = true;
                    button.Click += ButtonClick;
                    button.HorizontalContentAlignment = HorizontalAlignment.Center;
                }

                if (image.Parent != null)
                    Children.Remove(image);

                if (button.Content == null)
                    button.Content = image;

                if (button.Parent == null)
                    Children.Add(button);
            }
        }

        protected virtual ImageSource GetImage()
        {
            return null;
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            OnClick();
        }

        protected virtual void OnClick()
        {
        }
    }
}
