using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Shows a grey hint over an empty text box, password box or combo box while it has no focus.
    /// </summary>
    public static class WatermarkService
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.RegisterAttached(
            "Watermark", typeof(object), typeof(WatermarkService), new PropertyMetadata(null, OnWatermarkChanged));

        public static object GetWatermark(DependencyObject d)
        {
            return d.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject d, object value)
        {
            d.SetValue(WatermarkProperty, value);
        }

        private static void OnWatermarkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control control = d as Control;
            if (control == null)
            {
                return;
            }

            // Hooked once, on the first watermark; a later one only changes the text shown.
            if (e.OldValue == null)
            {
                control.Loaded += (sender, args) => Update(control);
                control.GotKeyboardFocus += (sender, args) => Update(control);
                control.LostKeyboardFocus += (sender, args) => Update(control);
                if (control is TextBoxBase)
                {
                    ((TextBoxBase)control).TextChanged += (sender, args) => Update(control);
                }
                else if (control is PasswordBox)
                {
                    ((PasswordBox)control).PasswordChanged += (sender, args) => Update(control);
                }
                else if (control is Selector)
                {
                    ((Selector)control).SelectionChanged += (sender, args) => Update(control);
                }
            }

            Update(control);
        }

        private static bool IsEmpty(Control control)
        {
            if (control is TextBox)
            {
                return ((TextBox)control).Text.Length == 0;
            }

            if (control is PasswordBox)
            {
                return ((PasswordBox)control).Password.Length == 0;
            }

            if (control is ComboBox)
            {
                ComboBox comboBox = (ComboBox)control;
                return comboBox.SelectedItem == null && string.IsNullOrEmpty(comboBox.Text);
            }

            return false;
        }

        private static void Update(Control control)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(control);
            if (layer == null)
            {
                return;
            }

            Adorner[] adorners = layer.GetAdorners(control);
            if (adorners != null)
            {
                foreach (Adorner adorner in adorners)
                {
                    if (adorner is WatermarkAdorner)
                    {
                        layer.Remove(adorner);
                    }
                }
            }

            object watermark = GetWatermark(control);
            if (watermark != null && IsEmpty(control) && !control.IsKeyboardFocusWithin)
            {
                layer.Add(new WatermarkAdorner(control, watermark));
            }
        }

        /// <summary>
        /// The hint, laid over the control's content area; clicks pass through to the control.
        /// </summary>
        private sealed class WatermarkAdorner : Adorner
        {
            private readonly ContentPresenter presenter;

            internal WatermarkAdorner(Control control, object watermark) : base(control)
            {
                IsHitTestVisible = false;
                presenter = new ContentPresenter
                {
                    Content = watermark,
                    Opacity = 0.5,
                    Margin = new Thickness(control.Padding.Left + control.BorderThickness.Left + 2, control.Padding.Top + control.BorderThickness.Top, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center
                };
                TextElement.SetForeground(presenter, Brushes.Gray);
                AddVisualChild(presenter);
            }

            protected override int VisualChildrenCount
            {
                get { return 1; }
            }

            protected override Visual GetVisualChild(int index)
            {
                return presenter;
            }

            protected override Size MeasureOverride(Size constraint)
            {
                presenter.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                presenter.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
