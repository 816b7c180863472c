// Stand-in for the Odyssey ribbon library's ribbon bar and its parts: RibbonBar, RibbonQAToolBar,
// RibbonApplicationMenu, RibbonApplicationMenuItem, RibbonTabItem and RibbonGroup, built from plain WPF controls.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Odyssey.Controls
{
    /// <summary>
    /// The ribbon: a top strip with the application menu and the quick access toolbar, and below it one tab
    /// per entry of Tabs, headed by the tab's Title.
    /// </summary>
    public class RibbonBar : DockPanel
    {
        private readonly ObservableCollection<RibbonTabItem> tabs = new ObservableCollection<RibbonTabItem>();
        private readonly DockPanel strip = new DockPanel { LastChildFill = false };
        private readonly Menu menu = new Menu();
        private readonly TabControl tabControl = new TabControl();
        private RibbonApplicationMenu applicationMenu;
        private RibbonQAToolBar qaToolBar;

        public RibbonBar()
        {
            this.tabs.CollectionChanged += this.TabsChanged;
            SetDock(this.strip, Dock.Top);
            this.strip.Children.Add(this.menu);
            this.Children.Add(this.strip);
            this.Children.Add(this.tabControl);
        }

        public Collection<RibbonTabItem> Tabs
        {
            get { return this.tabs; }
        }

        public RibbonApplicationMenu ApplicationMenu
        {
            get { return this.applicationMenu; }
            set
            {
                if (this.applicationMenu != null)
                    this.menu.Items.Remove(this.applicationMenu);
                this.applicationMenu = value;
                if (value != null)
                    this.menu.Items.Insert(0, value);
            }
        }

        public RibbonQAToolBar QAToolBar
        {
            get { return this.qaToolBar; }
            set
            {
                if (this.qaToolBar != null)
                    this.strip.Children.Remove(this.qaToolBar);
                this.qaToolBar = value;
                if (value != null)
                    this.strip.Children.Add(value);
            }
        }

        private void TabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (RibbonTabItem tab in e.OldItems)
                {
                    var item = (TabItem)tab.Parent;
                    item.Content = null;
                    this.tabControl.Items.Remove(item);
                }
            }

            if (e.NewItems != null)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    var tab = (RibbonTabItem)e.NewItems[i];
                    var item = new TabItem { Content = tab };
                    item.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Title") { Source = tab });
                    this.tabControl.Items.Insert(e.NewStartingIndex + i, item);
                }
            }
        }

        /// <summary>
        /// Items panel that lays the items out in one row.
        /// </summary>
        internal static ItemsPanelTemplate HorizontalPanel()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            return new ItemsPanelTemplate(panel);
        }
    }

    /// <summary>
    /// The quick access toolbar: its buttons in one row.
    /// </summary>
    public class RibbonQAToolBar : ItemsControl
    {
        public RibbonQAToolBar()
        {
            this.ItemsPanel = RibbonBar.HorizontalPanel();
        }
    }

    /// <summary>
    /// The application menu: a top-level menu item, shown as a round button, whose items drop down.
    /// </summary>
    public class RibbonApplicationMenu : MenuItem
    {
        public RibbonApplicationMenu()
        {
            this.Header = new Ellipse { Width = 16, Height = 16, Fill = SystemColors.HighlightBrush };
        }
    }

    /// <summary>
    /// An entry of the application menu.
    /// </summary>
    public class RibbonApplicationMenuItem : RibbonMenuItem
    {
    }

    /// <summary>
    /// One tab of the ribbon: its groups in one row, under the tab header Title.
    /// </summary>
    public class RibbonTabItem : ItemsControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(RibbonTabItem));

        public RibbonTabItem()
        {
            this.ItemsPanel = RibbonBar.HorizontalPanel();
        }

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }
    }

    /// <summary>
    /// A group of controls in a ribbon tab, framed and captioned with Title.
    /// </summary>
    [ContentProperty("Controls")]
    public class RibbonGroup : GroupBox
    {
        private readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonGroup()
        {
            this.Content = this.panel;
        }

        public UIElementCollection Controls
        {
            get { return this.panel.Children; }
        }

        public string Title
        {
            get { return (string)this.Header; }
            set { this.Header = value; }
        }
    }
}
