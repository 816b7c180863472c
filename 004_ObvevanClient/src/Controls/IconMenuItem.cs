/*
 * Builds a menu item whose header is a horizontal row of a 20 by 20 image and its text, 3 units
 * apart. The given command is attached to the item.
 */
namespace Obvevan.Client.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    internal class IconMenuItem : MenuItem
    {

        internal IconMenuItem(string text, string imageRessourcePath, ICommand command)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            Image image = new Image();
            image.Width = 20;
            image.Height = 20;
            // The path is appended to the pack prefix as given, so unlike LoadBitmap it gets no
            // backslash swap or leading-slash trim.
            Uri uri = new Uri("pack://application:,,,/" + imageRessourcePath);
            BitmapImage bitmap = new BitmapImage(uri);
            image.Source = bitmap;

            TextBlock itemTextBlock = new TextBlock();
            itemTextBlock.VerticalAlignment = VerticalAlignment.Center;
            itemTextBlock.Text = text;
            itemTextBlock.Margin = new Thickness(3, 0, 0, 0);

            panel.Children.Add(image);
            panel.Children.Add(itemTextBlock);

            this.Header = panel;
            this.Command = command;
        }

    }
}
