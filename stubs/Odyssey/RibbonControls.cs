// Stand-in for the Odyssey ribbon library's controls: RibbonButton, RibbonDropDownButton, RibbonMenuItem,
// RibbonToolTip, RibbonTextBox and KeyTip, built on the WPF controls they extend.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Odyssey.Controls
{
    /// <summary>
    /// A button that shows SmallImage before its content, and takes the flat toolbar look when IsFlat is set.
    /// </summary>
    public class RibbonButton : Button
    {
        public static readonly DependencyProperty SmallImageProperty =
            DependencyProperty.Register("SmallImage", typeof(ImageSource), typeof(RibbonButton), new PropertyMetadata(OnSmallImageChanged));

        public static readonly DependencyProperty LargeImageProperty =
            DependencyProperty.Register("LargeImage", typeof(ImageSource), typeof(RibbonButton));

        public static readonly DependencyProperty IsFlatProperty =
            DependencyProperty.Register("IsFlat", typeof(bool), typeof(RibbonButton), new PropertyMetadata(false, OnIsFlatChanged));

        private static readonly DataTemplate imageContentTemplate = CreateImageContentTemplate();

        public ImageSource SmallImage
        {
            get { return (ImageSource)this.GetValue(SmallImageProperty); }
            set { this.SetValue(SmallImageProperty, value); }
        }

        public ImageSource LargeImage
        {
            get { return (ImageSource)this.GetValue(LargeImageProperty); }
            set { this.SetValue(LargeImageProperty, value); }
        }

        public bool IsFlat
        {
            get { return (bool)this.GetValue(IsFlatProperty); }
            set { this.SetValue(IsFlatProperty, value); }
        }

        private static void OnSmallImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (RibbonButton)d;
            if (e.NewValue != null)
                button.ContentTemplate = imageContentTemplate;
            else
                button.ClearValue(ContentTemplateProperty);
        }

        private static void OnIsFlatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (RibbonButton)d;
            if ((bool)e.NewValue)
                button.SetResourceReference(StyleProperty, ToolBar.ButtonStyleKey);
            else
                button.ClearValue(StyleProperty);
        }

        /// <summary>
        /// The small image, 16 pixels high, followed by the content.
        /// </summary>
        private static DataTemplate CreateImageContentTemplate()
        {
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding("SmallImage") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RibbonButton), 1) });
            image.SetValue(HeightProperty, 16.0);
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.AppendChild(image);
            panel.AppendChild(content);
            return new DataTemplate { VisualTree = panel };
        }
    }

    /// <summary>
    /// A button, captioned with Content, that drops down its Items as a menu.
    /// </summary>
    public class RibbonDropDownButton : ItemsControl
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(RibbonDropDownButton));

        private static readonly ControlTemplate dropDownTemplate = CreateTemplate();

        public RibbonDropDownButton()
        {
            this.Template = dropDownTemplate;
        }

        public object Content
        {
            get { return this.GetValue(ContentProperty); }
            set { this.SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// A menu with one top-level entry, headed by Content, whose submenu lists Items.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var item = new FrameworkElementFactory(typeof(MenuItem));
            item.SetValue(HeaderedItemsControl.HeaderProperty, new TemplateBindingExtension(ContentProperty));
            item.SetBinding(ItemsSourceProperty, new Binding("Items") { RelativeSource = RelativeSource.TemplatedParent });
            var menu = new FrameworkElementFactory(typeof(Menu));
            menu.AppendChild(item);
            return new ControlTemplate(typeof(RibbonDropDownButton)) { VisualTree = menu };
        }
    }

    /// <summary>
    /// A menu item showing Image as its icon.
    /// </summary>
    public class RibbonMenuItem : MenuItem
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(RibbonMenuItem), new PropertyMetadata(OnImageChanged));

        public ImageSource Image
        {
            get { return (ImageSource)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        private static void OnImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ImageSource)e.NewValue;
            ((RibbonMenuItem)d).Icon = source == null ? null : new System.Windows.Controls.Image { Source = source, Width = 16, Height = 16 };
        }
    }

    /// <summary>
    /// A tool tip made of a bold Title, an Image, a Description and a Footer; the parts left empty are left out.
    /// </summary>
    public class RibbonToolTip : ToolTip
    {
        private string title;
        private string description;
        private string footer;
        private ImageSource image;

        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                this.UpdateContent();
            }
        }

        public string Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                this.UpdateContent();
            }
        }

        public string Footer
        {
            get { return this.footer; }
            set
            {
                this.footer = value;
                this.UpdateContent();
            }
        }

        public ImageSource Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                this.UpdateContent();
            }
        }

        private void UpdateContent()
        {
            var panel = new StackPanel { MaxWidth = 300 };
            if (!string.IsNullOrEmpty(this.title))
                panel.Children.Add(new TextBlock { Text = this.title, FontWeight = FontWeights.Bold });
            if (this.image != null)
                panel.Children.Add(new System.Windows.Controls.Image { Source = this.image, Height = 32, HorizontalAlignment = HorizontalAlignment.Left });
            if (!string.IsNullOrEmpty(this.description))
                panel.Children.Add(new TextBlock { Text = this.description, TextWrapping = TextWrapping.Wrap });
            if (!string.IsNullOrEmpty(this.footer))
                panel.Children.Add(new TextBlock { Text = this.footer, FontStyle = FontStyles.Italic, TextWrapping = TextWrapping.Wrap });
            this.Content = panel;
        }
    }

    /// <summary>
    /// A text box for the ribbon.
    /// </summary>
    public class RibbonTextBox : TextBox
    {
    }

    /// <summary>
    /// The key tip of a ribbon element: the key that stands for it, kept as an attached property.
    /// </summary>
    public static class KeyTip
    {
        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.RegisterAttached("Key", typeof(string), typeof(KeyTip));

        public static void SetKey(DependencyObject element, string value)
        {
            element.SetValue(KeyProperty, value);
        }
    }
}
