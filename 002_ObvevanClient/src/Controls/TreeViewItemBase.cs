/*
 * Base for tree items whose header is a horizontal panel that UpdateControls rebuilds from
 * scratch. The panel holds an icon from the derived class, the title and an optional count.
 * Setting Title, EnableRename or EnableCount triggers a rebuild. In rename mode the title block is
 * replaced by a focused TextBox. Return or losing focus ends the rename: it writes the box text
 * back to Title and leaves rename mode, and each of these steps rebuilds the panel again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Odyssey.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Controls
{
    abstract class TreeViewItemBase : TreeViewItem
    {
        private readonly TextBlock countTextBlock;
        private readonly Image image;
        private readonly StackPanel panel;
        private readonly TextBlock titleTextBlock;
        private bool enableCount;
        private bool enableRename;
        private string title;
        /// <summary>
        /// Called from UpdateControls inside the base constructor, so an override runs before the
        /// derived constructor body.
        /// </summary>
        protected abstract ImageSource CreateImageSource();
        private readonly RibbonToolTip tooltip = new RibbonToolTip();

        protected TreeViewItemBase()
        {
            panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            image = new Image
                    {
                        Width = 16,
                        Height = 16,
                        Margin = new Thickness(0, 0, 0, 2)
                    };

            titleTextBlock = new TextBlock
                             {
                                 Foreground = Brushes.Black,
                                 Text = Title,
                                 Margin = new Thickness(3, 0, 0, 0)
                             };

            countTextBlock = new TextBlock
                             {
                                 Foreground = Brushes.Gray,
                                 Margin = new Thickness(3, 0, 0, 0)
                             };

            // The field is set directly so that the header is built once, by the next call, rather
            // than twice.
            enableCount = true;

            UpdateControls();

            panel.Margin = new Thickness(0, 2, 0, 2);
            Header = panel;

            panel.ToolTip = tooltip;
        }

        protected string ToolTipTitle
        {
            get { return tooltip.Title; }
            set { tooltip.Title = value; }
        }

        protected string ToolTipDescription
        {
            get { return tooltip.Description; }
            set { tooltip.Description = value; }
        }

        public virtual string Title
        {
            protected get { return title; }
            set
            {
                title = value;
                UpdateControls();
            }
        }

        public bool EnableRename
        {
            private get { return enableRename; }
            set
            {
                enableRename = value;
                UpdateControls();
            }
        }

        public bool EnableCount
        {
            private get { return enableCount; }
            set
            {
                enableCount = value;
                UpdateControls();
            }
        }

        /// <summary>
        /// Shows "(max)", for example "(5)".
        /// </summary>
        public void SetCount(int max)
        {
            countTextBlock.Text = "(" + max + ")";
        }

        public void SetCount(int current, int max)
        {
            // Equal values collapse to the single form: (5, 5) shows "(5)", while (3, 5) shows "(3
            // / 5)".
            if (current == max)
            {
                SetCount(max);
                return;
            }
            countTextBlock.Text = "(" + current + " / " + max + ")";
        }

        protected void UpdateControls()
        {
            panel.Children.Clear();

            // The image is requested once and then kept; if CreateImageSource returns null, it is
            // asked again on each rebuild and the icon is left out meanwhile.
            if (image.Source == null)
            {
                image.Source = CreateImageSource();
            }
            titleTextBlock.Text = Title;

            if (!EnableRename)
            {
                if (image.Source != null)
                {
                    panel.Children.Add(image);
                }
                panel.Children.Add(titleTextBlock);
                if (EnableCount)
                {
                    panel.Children.Add(countTextBlock);
                }
            }
            else
            {
                if (image.Source != null)
                {
                    panel.Children.Add(image);
                }
                // Each rebuild in rename mode creates a new TextBox filled with the current title
                // and gives it focus.
                TextBox box = new TextBox {Text = titleTextBlock.Text};
                box.LostFocus += OnTextBoxFocusLost;
                box.PreviewKeyUp += OnTextBoxPreviewKeyUp;
                panel.Children.Add(box);
                if (enableCount)
                {
                    panel.Children.Add(countTextBlock);
                }
                box.Focus();
            }
        }

        private void OnTextBoxPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StopRename(sender);
                e.Handled = true;
            }
        }

        private void OnTextBoxFocusLost(object sender, RoutedEventArgs e)
        {
            StopRename(sender);
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            // Bold marks the selected item; OnUnselected sets the weight back to normal.
            titleTextBlock.FontWeight = FontWeights.Bold;
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            titleTextBlock.FontWeight = FontWeights.Normal;
        }

        private void StopRename(object sender)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                // The title is stored before rename mode is switched off, so the rebuilt header
                // shows the edited text.
                Title = box.Text;
            }
            EnableRename = false;
        }
    }
}
