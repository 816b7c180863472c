/*
 * A two-part button. The left column holds a main button that raises Click, and a fixed 20-pixel
 * right column holds an arrow button that opens a context menu below the whole control. Items
 * exposes the menu's own item collection and is the content property, so children written inside
 * the element in XAML become menu entries. Title and IsDefault are write-only and pass straight to
 * the main button.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using Odyssey.Controls;

namespace Obvevan.Client.Controls
{
    [ContentProperty("Items")]
    [DefaultProperty("Items")]
    internal class SplitButton : Grid
    {
        public SplitButton()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(20)});
            contextMenu = new ContextMenu();
            button = new BaseButton();
            dropDownButton = new BaseButton();
            button.Measure(new Size(0, 0));
            dropDownButton.Content = new Image {Source = expandedImage};
            dropDownButton.Height = 22;
            dropDownButton.Width = 20;
            dropDownButton.Measure(new Size(0, 0));
            button.Click += OnButtonClick;
            dropDownButton.Click += OnDropDownClick;
            Children.Add(button);
            Children.Add(dropDownButton);

            // Only the arrow button moves to column 1; the main button stays in the default column
            // 0, which takes the remaining width.
            dropDownButton.SetValue(ColumnProperty, 1);
        }

        public string Title
        {
            set { button.Content = value; }
        }

        public ItemCollection Items
        {
            get { return contextMenu.Items; }
        }

        public bool IsDefault
        {
            set { button.IsDefault = value; }
        }

        private event RoutedEventHandler clickEvent;

        #region Events

        /// <summary>
        /// Handlers are kept on a private event and raised with the SplitButton, not the inner
        /// button, as sender.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { clickEvent += value; }
            remove { clickEvent -= value; }
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (clickEvent != null)
                clickEvent(this, e);
        }

        private void OnDropDownClick(object sender, RoutedEventArgs e)
        {
            contextMenu.PlacementTarget = this;
            contextMenu.Placement = PlacementMode.Bottom;
            contextMenu.IsOpen = true;
        }

        #endregion

        #region Menu Controls

        private readonly Button button;
        private readonly ContextMenu contextMenu;
        private readonly Button dropDownButton;
        /// <summary>
        /// Static, so the arrow bitmap is loaded once and shared by every instance.
        /// </summary>
        private static readonly BitmapSource expandedImage = ExtensionHelper.LoadBitmap("Images/Icons/Arrow2Down.png");

        #endregion
    }
}
