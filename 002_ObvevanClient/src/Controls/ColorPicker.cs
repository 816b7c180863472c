using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// A button showing the chosen colour; clicking it opens the system's colour dialog.
    /// </summary>
    public class ColorPicker : Button
    {
        private RgbColor color;

        public ColorPicker()
        {
            Width = 40;
            Height = 22;
            Color = new RgbColor(0, 0, 0);
        }

        internal RgbColor Color
        {
            get { return color; }
            set
            {
                color = value;
                Content = new Border
                {
                    Width = 24,
                    Height = 12,
                    Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.Red, value.Green, value.Blue))
                };
            }
        }

        protected override void OnClick()
        {
            base.OnClick();
            using (var dialog = new System.Windows.Forms.ColorDialog())
            {
                dialog.Color = System.Drawing.Color.FromArgb(color.Red, color.Green, color.Blue);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Color = new RgbColor(dialog.Color.R, dialog.Color.G, dialog.Color.B);
                }
            }
        }
    }
}
