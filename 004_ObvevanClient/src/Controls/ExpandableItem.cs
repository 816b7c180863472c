/*
 * Represents a list-box entry that switches between a collapsed view and an expanded view of one
 * IItemBase. Derived classes supply three views through the abstract factory methods. While
 * collapsed, the HeaderClose view sits in the header cell. While expanded, an open header takes
 * that cell and a details view fills the second row. All of them sit in a rounded border whose
 * grid also holds the arrow button. Assigning Item pushes the item into each existing view. The
 * arrow button toggles IsExpanded. A left double-click collapses the other entries of the parent
 * ListBox and expands this one.
 */
namespace Obvevan.Client.Controls {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Obvevan.Addins.Sdk;

    public abstract class ExpandableItem : ListBoxItem, System.IDisposable {
        private static readonly BitmapSource collapsedImage;
        private static readonly BitmapSource expandedImage;
        private static readonly BitmapSource expandedInfoImage;

        private readonly Border border;
        private readonly BaseButton buttonExpand;
        private readonly Grid grid;
        private readonly Image imageExpand;
        private ExpandableItemView details;
        private ExpandableItemView headerClose;
        private ExpandableItemView headerOpen;
        private bool isExpanded;
        private bool isInfo;

        private IItemBase item;

        /// <summary>
        /// Loads the three arrow bitmaps once. LoadBitmap freezes them, so every instance shares
        /// the same image objects.
        /// </summary>
        static ExpandableItem() {
            expandedImage = ExtensionHelper.LoadBitmap("pack://application:,,,/Resources/Arrow_down_blue12X12.png");
            expandedInfoImage = ExtensionHelper.LoadBitmap("pack://application:,,,/Resources/Arrow_down_red16X16.png");
            collapsedImage = ExtensionHelper.LoadBitmap("pack://application:,,,/Resources/Arrow_right_blue12X12.png");
        }

        /// <summary>
        /// The border, grid and button are built before Item is assigned, because the Item setter
        /// and UpdateControl put views into grid and set imageExpand. The abstract factories and
        /// HeaderHeight run inside this base constructor, before any derived constructor body, so
        /// overrides must not depend on state a derived constructor sets.
        /// </summary>
        internal ExpandableItem(ClientCommunicator communicator, IItemBase item) {
            // FindResource throws when the key is found neither up the element tree nor in the
            // application resources.
            this.Template = (ControlTemplate)this.FindResource("ExpandableItemTemplate");
            Communicator = communicator;
            this.Margin = new Thickness(0, 1, 0, 1);
            this.FocusVisualStyle = null;
            this.border = new Border {
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(5),
                BorderBrush = Brushes.Black
            };
            this.border.Background = (Brush)this.border.FindResource("ExpandableItemBackgroundBrush");
            this.border.Margin = new Thickness(1, 1, 1, 1);

            this.grid = new Grid();
            this.grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Column 1 is fixed at 24 to fit the 24 by 24 expand button, and column 0 takes the
            // rest of the width for the header views.
            this.grid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(24)});
            // Row 0 is the header row and its height is read from HeaderHeight only here. Row 1
            // takes whatever height the details view needs.
            this.grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength(this.HeaderHeight)});
            this.grid.RowDefinitions.Add(new RowDefinition());

            this.buttonExpand = new BaseButton();
            this.buttonExpand.Click += this.Click;
            this.buttonExpand.IsFlat = true;
            Grid.SetColumn(this.buttonExpand, 1);
            this.buttonExpand.Width = 24;
            this.buttonExpand.Height = 24;
            this.buttonExpand.HorizontalAlignment = HorizontalAlignment.Right;
            this.imageExpand = new Image();
            this.buttonExpand.Content = this.imageExpand;
            this.grid.Children.Add(this.buttonExpand);

            this.border.Child = this.grid;
            // PreviewMouseDown tunnels, so the double-click is seen before the header and details
            // views can handle the mouse press.
            this.PreviewMouseDown += this.DoubleClick;
            this.Item = item;
            this.Content = this.border;
            // The Item setter has already run UpdateControl once. This pass finds the views
            // already created and only adds back any that are missing.
            this.UpdateControl();
        }

        public override void OnApplyTemplate() {
        }

        internal ClientCommunicator Communicator { get; private set; }

        /// <summary>
        /// Throws InvalidCastException if Communicator.Tags is not that collection type.
        /// </summary>
        protected System.Collections.ObjectModel.ObservableCollection<ITag> Tags => (System.Collections.ObjectModel.ObservableCollection<ITag>)this.Communicator.Tags;


        /// <summary>
        /// The setter has no equality check, so assigning the current value still rebuilds and
        /// fires the hook. UpdateControl runs first, so OnExpanded and OnCollapsed see the views
        /// already created or already disposed.
        /// </summary>
        internal bool IsExpanded {
            get => this.isExpanded;
            set {
                this.isExpanded = value;
                this.UpdateControl();
                if (value) {
                    this.OnExpanded();
                } else {
                    this.OnCollapsed();
                }
            }
        }

        /// <summary>
        /// IsInfo only changes the arrow while the item is collapsed, because the expanded arrow
        /// ignores it.
        /// </summary>
        public bool IsInfo {
            get => this.isInfo;
            set {
                this.isInfo = value;
                this.UpdateImage();
            }
        }

        protected virtual void OnItemChanged() { }

        /// <summary>
        /// Setting Item to an object of a different runtime type disposes all three views.
        /// UpdateControl then asks the factories for new ones, so each kind of item gets views
        /// built for it.
        /// </summary>
        internal IItemBase Item {
            get => this.item;
            set {
                // Both the old and the new value must be non-null for views to be discarded.
                // Assigning null, or assigning an object of the same type, keeps the current
                // views.
                if (this.item != null && value != null && this.item.GetType() != value.GetType()) {
                    if (this.headerOpen != null) {
                        this.grid.Children.Remove(this.headerOpen);
                        this.headerOpen.Dispose();
                        this.headerOpen = null;
                    }

                    if (this.HeaderClose != null) {
                        this.grid.Children.Remove(this.HeaderClose);
                        this.HeaderClose.Dispose();
                        this.headerClose = null;
                    }

                    if (this.details != null) {
                        this.grid.Children.Remove(this.details);
                        this.details.Dispose();
                        this.details = null;
                    }
                }

                this.item = value;
                this.UpdateControl();
                // A view that UpdateControl has just created already holds the item, so here it
                // receives the same item a second time.
                if (this.headerOpen != null) {
                    this.headerOpen.Item = this.Item;
                }

                if (this.HeaderClose != null) {
                    this.HeaderClose.Item = this.Item;
                }

                if (this.details != null) {
                    this.details.Item = this.Item;
                }

                this.OnItemChanged();
                this.UpdateImage();
            }
        }

        /// <summary>
        /// This property is write-only. It forwards the tick to whichever header views exist now,
        /// so only HeaderClose gets it while collapsed and both headers may get it while expanded.
        /// The details view never receives it.
        /// </summary>
        public int TimerTick {
            set {
                if (this.HeaderClose != null) {
                    this.HeaderClose.SetTimerTick(value);
                }

                if (this.headerOpen != null) {
                    this.headerOpen.SetTimerTick(value);
                }
            }
        }

        /// <summary>
        /// The default header row is 26 high. Because the value is read once in the constructor, an
        /// override must return a constant.
        /// </summary>
        public virtual int HeaderHeight => 26;

        public abstract ExpandableItemView CreateHeaderCloseControl();

        /// <summary>
        /// The collapsed header is kept across expand and collapse cycles; only Dispose or a change
        /// of item type releases it.
        /// </summary>
        public ExpandableItemView HeaderClose => this.headerClose;

        public abstract ExpandableItemView CreateDetailControl();

        public abstract ExpandableItemView CreateHeaderOpenControl();

        /// <summary>
        /// Removes the expand button only after clearing its style, then disposes whichever views
        /// exist and clears the fields. The views are not removed from grid here.
        /// </summary>
        public void Dispose() {
            if (this.buttonExpand != null) {
                this.buttonExpand.DisposeStyle();
                this.grid.Children.Remove(this.buttonExpand);
            }

            if (this.headerOpen != null) {
                this.headerOpen.Dispose();
                this.headerOpen = null;
            }

            if (this.HeaderClose != null) {
                this.HeaderClose.Dispose();
                this.headerClose = null;
            }

            if (this.details != null) {
                this.details.Dispose();
                this.details = null;
            }

            System.GC.SuppressFinalize(this);
        }

        protected virtual void OnExpanded() { }

        protected virtual void OnCollapsed() { }


        /// <summary>
        /// Brings grid in line with IsExpanded and refreshes the arrow. Each factory is called only
        /// when its field is null, and a null result simply leaves that part out.
        /// </summary>
        private void UpdateControl() {
            this.UpdateImage();
            if (this.IsExpanded) {
                // The collapsed header is taken out of grid but not disposed, so the next collapse
                // adds the same instance back.
                if (this.grid.Children.Contains(this.HeaderClose)) {
                    this.grid.Children.Remove(this.HeaderClose);
                }

                if (this.headerOpen == null) {
                    this.headerOpen = this.CreateHeaderOpenControl();
                    if (this.headerOpen != null) {
                        Grid.SetColumn(this.headerOpen, 0);
                        this.headerOpen.Item = this.Item;
                    }
                }

                if (this.details == null) {
                    this.details = this.CreateDetailControl();
                    if (this.details != null) {
                        Grid.SetRow(this.details, 1);
                        Grid.SetColumnSpan(this.details, 2);
                        this.details.Item = this.Item;
                    }
                }
                if (this.headerOpen != null && !this.grid.Children.Contains(this.headerOpen)) {
                    this.grid.Children.Add(this.headerOpen);
                }

                if (this.details != null && !this.grid.Children.Contains(this.details)) {
                    this.grid.Children.Add(this.details);
                }
            } else {
                // The open header and details are disposed and cleared on collapse, so every
                // expansion gets fresh views from CreateHeaderOpenControl and CreateDetailControl.
                if (this.grid.Children.Contains(this.headerOpen)) {
                    this.grid.Children.Remove(this.headerOpen);
                    this.headerOpen.Dispose();
                    this.headerOpen = null;
                }

                if (this.grid.Children.Contains(this.details)) {
                    this.grid.Children.Remove(this.details);
                    this.details.Dispose();
                    this.details = null;
                }

                if (this.HeaderClose == null) {
                    this.headerClose = this.CreateHeaderCloseControl();
                    if (this.HeaderClose != null) {
                        Grid.SetColumn(this.HeaderClose, 0);
                        this.HeaderClose.Item = this.Item;
                    }
                }

                if (this.HeaderClose != null && !this.grid.Children.Contains(this.HeaderClose)) {
                    this.grid.Children.Add(this.HeaderClose);
                }
            }
        }

        /// <summary>
        /// The expanded arrow is shown whenever IsExpanded is true, whatever IsInfo holds.
        /// </summary>
        private void UpdateImage() {
            if (this.IsExpanded) {
                this.imageExpand.Source = expandedImage;
            } else {
                this.imageExpand.Source = this.IsInfo ? expandedInfoImage : collapsedImage;
            }
        }

        private void Click(object sender, RoutedEventArgs e) {
            if (!this.IsExpanded) {
                // Only when expanding, and only when the logical parent is a ListBox with at most
                // one selected entry, the selection moves to this item. A multi-selection of two
                // or more stays untouched.
                if (this.Parent is ListBox parent && parent.SelectedItems.Count <= 1) {
                    parent.SelectedItems.Clear();
                    this.IsSelected = true;
                }
            }

            // Toggling comes after the selection change, so OnExpanded runs with this item already
            // selected.
            this.IsExpanded = !this.IsExpanded;
        }

        protected override void OnSelected(RoutedEventArgs e) {
            base.OnSelected(e);
            // The border is 2 thick with no margin when selected and 1 thick with a margin of 1
            // otherwise. Both add up to 2 on each side, so selecting an item does not shift its
            // content.
            this.border.BorderThickness = new Thickness(2);
            this.border.Margin = new Thickness(0, 0, 0, 0);
        }

        protected override void OnUnselected(RoutedEventArgs e) {
            base.OnUnselected(e);
            this.border.BorderThickness = new Thickness(1);
            this.border.Margin = new Thickness(1, 1, 1, 1);
        }

        private void DoubleClick(object sender, MouseButtonEventArgs e) {
            // Acts only on a left-button double-click while collapsed. A double-click on an
            // expanded item falls through to the child views.
            if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2 && !this.IsExpanded) {
                if (this.Parent is ListBox parent) {
                    // Every ExpandableItem in the parent's Items is collapsed, including ones
                    // already collapsed. Since the IsExpanded setter has no equality check, each
                    // of them still runs UpdateControl and OnCollapsed.
                    foreach (object obj in parent.Items) {
                        if (obj is ExpandableItem item) {
                            item.IsExpanded = false;
                        }
                    }
                }

                this.IsExpanded = true;
                // Marking the event handled stops the press from reaching child elements after the
                // expansion.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each existing view first gets null and then the current item, so it receives two
        /// assignments rather than a repeat of the same object.
        /// </summary>
        internal void UpdateValues() {
            if (this.headerOpen != null) {
                this.headerOpen.Item = null;
                this.headerOpen.Item = this.Item;
            }

            if (this.HeaderClose != null) {
                this.HeaderClose.Item = null;
                this.HeaderClose.Item = this.Item;
            }

            if (this.details != null) {
                this.details.Item = null;
                this.details.Item = this.Item;
            }
        }
    }
}
