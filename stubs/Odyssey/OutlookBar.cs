// Stand-in for the Odyssey ribbon library's OutlookBar and OutlookSection: a side bar listing its sections, showing
// the content of the selected one above the list, built from plain WPF controls.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Odyssey.Controls
{
    /// <summary>
    /// Side bar of sections. The sections are listed at the bottom; the content of the selected one fills the
    /// rest. The first section added is selected. Clicking the selected section folds the bar to its list
    /// (IsMaximized false) or unfolds it; the right edge drags the width.
    /// </summary>
    public class OutlookBar : DockPanel
    {
        public static readonly RoutedEvent SelectedSectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedSectionChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<OutlookSection>), typeof(OutlookBar));

        private readonly ObservableCollection<OutlookSection> sections = new ObservableCollection<OutlookSection>();
        private readonly StackPanel sectionList = new StackPanel();
        private readonly ContentPresenter sectionContent = new ContentPresenter();
        private readonly Thumb edge = new Thumb { Width = 4, Cursor = Cursors.SizeWE };
        private OutlookSection selectedSection;
        private bool isMaximized = true;
        private double maximizedWidth = double.NaN;

        public OutlookBar()
        {
            this.sections.CollectionChanged += this.SectionsChanged;
            this.edge.DragDelta += this.EdgeDragDelta;
            SetDock(this.edge, Dock.Right);
            SetDock(this.sectionList, Dock.Bottom);
            this.Children.Add(this.edge);
            this.Children.Add(this.sectionList);
            this.Children.Add(this.sectionContent);
        }

        public event RoutedPropertyChangedEventHandler<OutlookSection> SelectedSectionChanged
        {
            add { this.AddHandler(SelectedSectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectedSectionChangedEvent, value); }
        }

        public Collection<OutlookSection> Sections
        {
            get { return this.sections; }
        }

        /// <summary>
        /// How many sections the bar shows as full buttons.
        /// </summary>
        public int MaxNumberOfButtons { get; set; }

        /// <summary>
        /// False folds the bar to its section list, at the list's own width; true unfolds it to the width it had.
        /// </summary>
        public bool IsMaximized
        {
            get { return this.isMaximized; }
            set
            {
                if (value == this.isMaximized)
                    return;
                this.isMaximized = value;
                if (value)
                {
                    this.Width = this.maximizedWidth;
                }
                else
                {
                    this.maximizedWidth = this.Width;
                    this.Width = double.NaN;
                }

                this.sectionContent.Visibility = this.edge.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        internal void SectionClicked(bool wasSelected)
        {
            if (wasSelected)
                this.IsMaximized = !this.IsMaximized;
            else
                this.IsMaximized = true;
        }

        /// <summary>
        /// Makes section the selected one, shows its content and raises SelectedSectionChanged.
        /// </summary>
        internal void Select(OutlookSection section)
        {
            if (section == this.selectedSection)
                return;
            var oldSection = this.selectedSection;
            this.selectedSection = section;
            if (oldSection != null)
                oldSection.IsSelected = false;
            this.sectionContent.SetBinding(ContentPresenter.ContentProperty, new Binding("Content") { Source = section });
            this.RaiseEvent(new RoutedPropertyChangedEventArgs<OutlookSection>(oldSection, section, SelectedSectionChangedEvent));
        }

        private void SectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (OutlookSection section in e.OldItems)
                {
                    this.sectionList.Children.Remove(section);
                    section.Bar = null;
                }
            }

            if (e.NewItems != null)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    var section = (OutlookSection)e.NewItems[i];
                    section.Bar = this;
                    this.sectionList.Children.Insert(e.NewStartingIndex + i, section);
                }
            }

            if (this.selectedSection == null && this.sections.Count > 0)
                this.sections[0].IsSelected = true;
        }

        private void EdgeDragDelta(object sender, DragDeltaEventArgs e)
        {
            this.Width = System.Math.Max(this.sectionList.ActualWidth, this.ActualWidth + e.HorizontalChange);
        }
    }

    /// <summary>
    /// A section of the OutlookBar: listed as its Image and Header; its Content shows in the bar while it is selected.
    /// </summary>
    public class OutlookSection : HeaderedContentControl
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(OutlookSection));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(OutlookSection), new PropertyMetadata(false, OnIsSelectedChanged));

        private static readonly ControlTemplate sectionTemplate = CreateTemplate();

        public OutlookSection()
        {
            this.Template = sectionTemplate;
            this.Background = Brushes.Transparent;
            this.Padding = new Thickness(4);
        }

        public ImageSource Image
        {
            get { return (ImageSource)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        internal OutlookBar Bar { get; set; }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            bool wasSelected = this.IsSelected;
            this.IsSelected = true;
            if (this.Bar != null)
                this.Bar.SectionClicked(wasSelected);
            e.Handled = true;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var section = (OutlookSection)d;
            if ((bool)e.NewValue)
            {
                section.SetResourceReference(BackgroundProperty, SystemColors.HighlightBrushKey);
                section.SetResourceReference(ForegroundProperty, SystemColors.HighlightTextBrushKey);
                if (section.Bar != null)
                    section.Bar.Select(section);
            }
            else
            {
                section.Background = Brushes.Transparent;
                section.ClearValue(ForegroundProperty);
            }
        }

        /// <summary>
        /// The image, 24 pixels high, and the header in one row.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var image = new FrameworkElementFactory(typeof(System.Windows.Controls.Image));
            image.SetValue(System.Windows.Controls.Image.SourceProperty, new TemplateBindingExtension(ImageProperty));
            image.SetValue(HeightProperty, 24.0);
            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(HeaderProperty));
            header.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.AppendChild(image);
            panel.AppendChild(header);
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));
            border.AppendChild(panel);
            return new ControlTemplate(typeof(OutlookSection)) { VisualTree = border };
        }
    }
}
