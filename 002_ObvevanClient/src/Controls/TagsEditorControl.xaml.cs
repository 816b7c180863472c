/*
 * Edits a list of selected tags: each selected tag appears as a coloured button in tagList, and
 * the addTag combo box offers the tags that can still be added. Two collections drive the control.
 * SelectedTags is the editable selection, and its ItemAdded and ItemRemoved events rebuild both
 * the buttons and the options. Tags is the pool of known tags, and its CollectionChanged event
 * rebuilds only the options. User actions change SelectedTags and then raise TagListChanged:
 * picking an option, pressing Enter or Backspace in the box, clicking a button, or leaving the box
 * with an option selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Interaction logic for TagsEditorControl.xaml
    /// </summary>
    public partial class TagsEditorControl : IDisposable
    {
        public static readonly DependencyProperty TagsProperty = DependencyProperty.Register("Tags",
            typeof(ObservableCollection<Addins.Sdk.ITag>),
            typeof(TagsEditorControl), new PropertyMetadata(null, TagsChanged));

        private static int count;

        private bool isReadOnly;

        private Addins.Sdk.IObservableList<Addins.Sdk.ITag> selectedTags;

        public TagsEditorControl()
        {
            InitializeComponent();
            // New tags may be created from typed text unless a host turns this off after
            // construction.
            AllowCreateTag = true;

            count++;

            WatermarkService.SetWatermark(addTag, "Click here or press alt+T to add a new tag");
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                // Only the box is hidden here; the options are not rebuilt until the next
                // RefreshTagOptions, which reads the flag.
                addTag.Visibility = isReadOnly ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool AllowCreateTag { get; set; }
        public bool AllowInvertTag { get; set; }

        public Addins.Sdk.IObservableList<Addins.Sdk.ITag> SelectedTags
        {
            get { return selectedTags; }
            set
            {
                // The handlers are detached from the old list first, so edits to a list that was
                // swapped out no longer rebuild this control.
                if (selectedTags != null)
                {
                    selectedTags.ItemAdded -= SelectedTagsItemAdded;
                    selectedTags.ItemRemoved -= SelectedTagsItemRemoved;
                }
                selectedTags = value;
                if (selectedTags != null)
                {
                    selectedTags.ItemAdded += SelectedTagsItemAdded;
                    selectedTags.ItemRemoved += SelectedTagsItemRemoved;
                }
                // Both views depend on the selection: the buttons show it and the options exclude
                // what it already holds.
                RefreshTagList();
                RefreshTagOptions();
            }
        }

        private void SelectedTagsItemRemoved(Addins.Sdk.ITag sender)
        {
            // List events may arrive on another thread, and the refreshes touch UI elements. The
            // handler therefore runs itself again synchronously on the dispatcher thread and skips
            // the rest of this call.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Addins.Sdk.NotifyEventHandler<Addins.Sdk.ITag>(SelectedTagsItemRemoved),
                                  sender);
                return;
            }

            RefreshTagList();
            RefreshTagOptions();
        }

        private void SelectedTagsItemAdded(Addins.Sdk.ITag sender)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Addins.Sdk.NotifyEventHandler<Addins.Sdk.ITag>(SelectedTagsItemAdded), sender);
                return;
            }

            RefreshTagList();
            RefreshTagOptions();
        }

        public ObservableCollection<Addins.Sdk.ITag> Tags
        {
            get { return (ObservableCollection<Addins.Sdk.ITag>) GetValue(TagsProperty); }
            set { SetValue(TagsProperty, value); }
        }

        ~TagsEditorControl()
        {
            count--;
        }

        /// <summary>
        /// Raised only after a change made through this control's own UI, not when SelectedTags is
        /// edited from elsewhere.
        /// </summary>
        public event Addins.Sdk.NotifyEventHandler TagListChanged;

        private static void TagsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TagsEditorControl me = (TagsEditorControl) d;
            ObservableCollection<Addins.Sdk.ITag> oldList = e.OldValue as ObservableCollection<Addins.Sdk.ITag>;
            ObservableCollection<Addins.Sdk.ITag> newList = e.NewValue as ObservableCollection<Addins.Sdk.ITag>;

            // The subscription moves from the old pool to the new one; only the options are
            // refreshed because the buttons depend on SelectedTags alone.
            if (oldList != null)
            {
                oldList.CollectionChanged -= me.TagsCollectionChanged;
            }
            if (newList != null)
            {
                newList.CollectionChanged += me.TagsCollectionChanged;
            }

            me.RefreshTagOptions();
        }

        private void TagsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshTagOptions();
        }

        private void RefreshTagOptions()
        {
            // Handlers are detached before Clear so that dropped items do not keep referring to
            // this control.
            foreach (ComboBoxItem item in addTag.Items)
            {
                item.PreviewMouseUp -= OnItemMouseUp;
            }
            addTag.Items.Clear();
            // With no pool, or in read-only mode, the dropdown stays empty; with a null
            // SelectedTags it is also left empty below.
            if (Tags == null || isReadOnly) return;

            List<ComboBoxItem> items = new List<ComboBoxItem>();
            if (SelectedTags != null)
            {
                // An empty selection with inversion enabled adds a NoneTag option, which is sorted
                // together with the real tags.
                if (AllowInvertTag && SelectedTags.Count == 0)
                {
                    ComboBoxItem item = new ComboBoxItem {Content = new NoneTag()};
                    item.PreviewMouseUp += OnItemMouseUp;
                    items.Add(item);
                 }
                foreach (Addins.Sdk.ITag tag in Tags)
                {
                    if (!ContainsTag(tag))
                    {
                        ComboBoxItem item = new ComboBoxItem {Content = tag};
                        item.PreviewMouseUp += OnItemMouseUp;
                        items.Add(item);
                    }
                }
            }
            // The sort casts each Content to ITag and orders by Title ignoring case: titles "b",
            // "A", "c" become A, b, c.
            items.Sort((ComboBoxItem a, ComboBoxItem b) =>
                       string.Compare(((Addins.Sdk.ITag) a.Content).Title, ((Addins.Sdk.ITag) b.Content).Title,
                                      StringComparison.CurrentCultureIgnoreCase));

            foreach (ComboBoxItem t in items)
            {
                addTag.Items.Add(t);
            }

            // Every sorted option, including a NoneTag, is repeated once wrapped in InvertedTag,
            // so the inverted entries follow all the plain ones in the same order.
            if (AllowInvertTag)
            {
                foreach (ComboBoxItem t in items)
                {
                    ComboBoxItem item = new ComboBoxItem { Content = new InvertedTag((Addins.Sdk.ITag)t.Content)};
                    item.PreviewMouseUp += OnItemMouseUp;
                    addTag.Items.Add(item);
                  }
               }
        }

        /// <summary>
        /// Returns true when the tag should be hidden from the options. This holds when it is
        /// already selected, either directly or inside a selected InvertedTag.
        /// </summary>
        private bool ContainsTag(Addins.Sdk.ITaggedItem tag)
        {
            foreach (var selTag in SelectedTags)
            {
                var invertedTag = selTag as InvertedTag;
                if (invertedTag != null)
                {
                    if (invertedTag.Tag == tag) return true;
                }
                else if (selTag == tag) return true;
            }

            // A tag whose own Tags list is non-empty is also hidden until at least one of those
            // tags is selected. For example, a tag listing P is offered only once P is in
            // SelectedTags.
            if (tag.Tags.Count > 0)
            {
                var anyHasParent = tag.Tags.Any(parent => SelectedTags.Contains(parent));
                if (!anyHasParent) return true;
            }
            return false;
        }

        private void OnItemMouseUp(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem item = (ListBoxItem) e.Source;
            Addins.Sdk.ITag tag = item.Content as Addins.Sdk.ITag;

            // Adding fires ItemAdded, which rebuilds the buttons and options before TagListChanged
            // is raised.
            SelectedTags.Add(tag);

            if (TagListChanged != null) TagListChanged();
        }

        private void RefreshTagList()
        {
            ClearTagList();

            if (SelectedTags == null) return;

            foreach (Addins.Sdk.ITag tag in SelectedTags)
            {
                // Alpha is fixed at 255, so the button text is opaque in the tag's RGB colour.
                Color color = new Color
                {
                    A = 255,
                    R = tag.Color.Red,
                    G = tag.Color.Green,
                    B = tag.Color.Blue
                };

                // Generate button
                BaseButton button = new BaseButton
                {
                    IsFlat = true,
                    Content = tag,
                    Margin = new Thickness(0),
                    Height = 22,
                    FontSize = 10.5,
                    Padding = new Thickness(0),
                    Foreground = new SolidColorBrush(color)
                };

                // Each button's Content is the tag itself, which is how ButtonClick knows what to
                // remove.
                button.Click += ButtonClick;

                // Add button
                tagList.Children.Add(button);
            }
        }

        private void ClearTagList()
        {
            foreach (Button item in tagList.Children)
            {
                // DisposeStyle runs for each button before Clear, while the loop can still reach
                // the children.
                item.DisposeStyle();
            }
            tagList.Children.Clear();
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored in read-only mode. Otherwise the removal fires ItemRemoved, which
            // rebuilds both views.
            if (!isReadOnly)
            {
                Button button = (Button) sender;
                Addins.Sdk.ITag tag = button.Content as Addins.Sdk.ITag;
                SelectedTags.Remove(tag);

                if (TagListChanged != null) TagListChanged();
            }
        }

        private void AddTagKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                // Backspace removes a tag only when the box text is empty, so ordinary deletion of
                // typed characters is left alone.
                if (addTag.Text != null && addTag.Text.Length == 0 && SelectedTags != null && SelectedTags.Count > 0)
                {
                    // Removed by value: the last tag shown may be the project's, which the list
                    // shows but does not hold.
                    SelectedTags.Remove(SelectedTags[SelectedTags.Count - 1]);
                    if (TagListChanged != null) TagListChanged();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                // Enter is swallowed only when AddTagByTextValue reports it acted.
                e.Handled = AddTagByTextValue(true);
            }
        }

        /// <summary>
        /// Resolves the box into a tag to add. A selected option wins over the text. With no
        /// selection, non-empty text counts as handled even when nothing is added, and this
        /// includes text starting with '!' or '&lt;', which never creates a tag. With
        /// createTagIfMissing false, the text path adds nothing.
        /// </summary>
        private bool AddTagByTextValue(bool createTagIfMissing)
        {
            bool isHandled = false;

            if (!isReadOnly)
            {
                Addins.Sdk.ITag tag = null;
                if (addTag.SelectedItem != null)
                {
                    tag = ((ListBoxItem)addTag.SelectedItem).Content as Addins.Sdk.ITag;
                }

                if (tag != null)
                {
                    // Exact tag
                    isHandled = true;
                    SelectedTags.Add(tag);
                    if (TagListChanged != null) TagListChanged();
                }
                else if (addTag.Text.Length > 0)
                {
                    // Not selecting a specific tag, use the text value

                    isHandled = true;
                    if (addTag.Text[0] != '!' && addTag.Text[0] != '<' && AllowCreateTag)
                    {
                        if (createTagIfMissing)
                        {
                            string title = addTag.Text;
                            // The new tag is then looked up by exact title in Tags, so it is only
                            // selected if it has appeared in Tags by the time Execute returns.
                            // In a dialog the command does not reach the main window's binding
                            // on its own, so it is sent there.
                            IInputElement target = Locator.TagManager.CanExecute(title, this) ? (IInputElement)this : Application.Current.MainWindow;
                            Locator.TagManager.Execute(title, target);

                            foreach (var item in Tags)
                            {
                                if (item.Title == title)
                                {
                                    SelectedTags.Add(item);
                                    if (TagListChanged != null) TagListChanged();
                                    // The text is cleared only when the created tag was found and
                                    // added.
                                    addTag.Text = string.Empty;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return isHandled;
        }

        /// <summary>
        /// Setting both properties to null goes through the setter and TagsChanged, so the control
        /// detaches from both lists and clears its buttons and options.
        /// </summary>
        public void Dispose()
        {
            SelectedTags = null;
            Tags = null;
        }

        private void AddTagPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Leaving the box adds a selected option but never creates a tag from the typed text.
            AddTagByTextValue(false);

            // Leftover text is dropped and the watermark set again, so the box is empty each time
            // it regains focus.
            if (addTag.Text.Length > 0)
            {
                addTag.Text = string.Empty;
                WatermarkService.SetWatermark(addTag, "Click here or press alt+T to add a new tag");
            }
        }
    }
}
