using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Addins.Sdk;
using System.Windows.Markup;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Specialized;
using Odyssey.Controls;

namespace Obvevan.Client.Modes.Todo {
    public partial class ItemRibbon : RibbonBase {
        
        /// <summary>
        /// Loaded once per type and shared by every ribbon; UpdateViewMode picks imageVisual for
        /// ActionSorter entries and imageList for all other sorters.
        /// </summary>
        private static readonly BitmapSource imageVisual = ExtensionHelper.LoadBitmap(@"Obvevan/Images/Visual16.png");
        private static readonly BitmapSource imageList = ExtensionHelper.LoadBitmap(@"Obvevan/Images/List16.png");
        /// <summary>
        /// Tracks at most one weekly review window, so repeated clicks reuse a visible window
        /// instead of opening another.
        /// </summary>
        private Obvevan.Client.Modes.Todo.WeeklyReview.WeeklyReviewWindow reviewWindow;

        /// <summary>
        /// Parent of the per-project assign entries. It is created once here, and UpdateProjectList
        /// clears and refills only its children.
        /// </summary>
        private readonly MenuItem projectMenuItem;

        /// <summary>
        /// Order matters here: InitializeComponent must run first so the named XAML parts exist
        /// before their captions, commands and handlers are set.
        /// </summary>
        public ItemRibbon() {
            this.InitializeComponent();
            this.Title = Resources2.LocalizedText345();
            this.groupConfigure.Title = Resources2.LocalizedText316();
            this.groupFilter.Title = Resources2.LocalizedText336();
            this.groupManage.Title = Resources2.LocalizedText347();
            this.groupReview.Title = Resources2.LocalizedText361();
            this.buttonCreateMulti.Content = Resources2.LocalizedText319();
            this.buttonCreateAction.Header = Resources2.LocalizedText320();            
            this.buttonCreateProject.Header = Resources2.LocalizedText322();
            this.buttonCreateTag.Header = Resources2.LocalizedText323();
            this.buttonCreateTemplate.Header = Resources2.LocalizedText324();
            this.buttonCreateUser.Header = Resources2.LocalizedText325();
            this.buttonCreateUserGroup.Header = Resources2.LocalizedText327();
            this.buttonDelete.Content = Resources2.LocalizedText330();
            this.buttonConvert.Content = Resources2.LocalizedText317();
            this.buttonDuplicate.Content = Resources2.LocalizedText332();
            this.buttonCheckDone.Content = Resources2.LocalizedText315();
            this.buttonDoToday.Content = Resources2.LocalizedText331();
            this.buttonPriority.Content = Resources2.LocalizedText349();
            this.buttonPriorityUrgent.Header = Resources2.LocalizedText353();
            this.buttonPriorityHigh.Header = Resources2.LocalizedText350();
            this.buttonPriorityNormal.Header = Resources2.LocalizedText352();
            this.buttonPriorityLow.Header = Resources2.LocalizedText351();
            this.buttonAssign.Content = Resources2.LocalizedText313();

            // Each filter item's key tip is the assign menu's item count right after it is added.
            // The five filters get keys 1 to 5, and the project submenu added next gets 6.
            AddMenuItem(new Filters.DoNextFilter());
            AddMenuItem(new Filters.ReviewSomedayFilter());
            AddMenuItem(new Filters.ReviewDelegatedFilter());
            AddMenuItem(new Filters.ReviewScheduledFilter());
            AddMenuItem(new Filters.ReviewHoldFilter());
            // The project submenu is added last, so its key tip follows the filter items and it
            // sits after them in the menu.
            this.projectMenuItem = new RibbonMenuItem() { Header = Resources2.LocalizedText136(), Image = ExtensionHelper.LoadBitmap(@"Obvevan/Images/StaticProject16.png") };
            // Hovering over the entry opens its submenu through ProjectMenuItemClick, although the
            // handler is named as a click.
            projectMenuItem.MouseEnter += this.ProjectMenuItemClick;
            this.buttonAssign.Items.Add(this.projectMenuItem);
            KeyTip.SetKey(projectMenuItem, buttonAssign.Items.Count.ToString());

            this.buttonTag.Content = Resources2.LocalizedText367();
            this.buttonViewMode.Content = Resources2.LocalizedText379();
            this.buttonDailyReview.Content = Resources2.LocalizedText328();
            this.buttonWeeklyReview.Content = Resources2.LocalizedText381();

            this.tooltipCreateMulti.Title = Resources2.LocalizedText319();
            this.tooltipCreateMulti.Description = Resources2.LocalizedText389();
            this.tooltipDelete.Title = Resources2.LocalizedText330();
            this.tooltipDelete.Description = Resources2.LocalizedText390();
            this.tooltipConvert.Title = Resources2.LocalizedText317();
            this.tooltipConvert.Description = Resources2.LocalizedText388();
            this.tooltipDuplicate.Title = Resources2.LocalizedText332();
            this.tooltipDuplicate.Description = Resources2.LocalizedText392();
            this.tooltipCheckDone.Title = Resources2.LocalizedText315();
            this.tooltipCheckDone.Description = Resources2.LocalizedText387();
            this.tooltipDoToday.Title = Resources2.LocalizedText331();
            this.tooltipDoToday.Description = Resources2.LocalizedText391();
            this.tooltipPriority.Title = Resources2.LocalizedText349();
            this.tooltipPriority.Description = Resources2.LocalizedText394();
            this.tooltipAssign.Title = Resources2.LocalizedText313();
            this.tooltipAssign.Description = Resources2.LocalizedText386();
            this.tooltipTag.Title = Resources2.LocalizedText367();
            this.tooltipTag.Description = Resources2.LocalizedText398();
            this.tooltipViewMode.Title = Resources2.LocalizedText379();
            this.tooltipViewMode.Description = Resources2.LocalizedText380();
            this.tooltipDailyReview.Title = Resources2.LocalizedText328();
            this.tooltipDailyReview.Description = Resources2.LocalizedText329();
            this.tooltipWeeklyReview.Title = Resources2.LocalizedText381();
            this.tooltipWeeklyReview.Description = Resources2.LocalizedText382();

            // Attaches help text and an image to the tag filter and the text filter, so each
            // control shows its own help.
            HelpProvider.SetHelp(Resources2.LocalizedText368(), Resources2.LocalizedText369(), null, this.imageTagsFilter, new FrameworkElement[] { tagsFilter });
            HelpProvider.SetHelp(Resources2.LocalizedText370(), Resources2.LocalizedText371(), null, this.imageTextFilter, new FrameworkElement[] { this.textBoxTextFilter });

            // These menu entries run the shared application commands. The main create button is
            // set separately in UpdateCreateButton.
            this.buttonCreateAction.Command = AppCommands.NewAction;
            this.buttonCreateProject.Command = AppCommands.NewProject;
            this.buttonCreateTag.Command = AppCommands.NewTag;
            this.buttonCreateTemplate.Command = AppCommands.NewActionTemplate;
            this.buttonCreateUser.Command = AppCommands.NewUser;
            this.buttonCreateUserGroup.Command = AppCommands.NewUserGroup;

            // Starts with an empty selection so the control never holds a null list before any
            // Communicator is set. TagListChanged is hooked after it so this assignment reaches
            // Communicator only through later changes.
            this.tagsFilter.SelectedTags = new Obvevan.Core.Poco.TagList(null);
            this.tagsFilter.TagListChanged += this.TagListChanged;

            // Stays disabled until UpdateViewMode finds more than one sorter for the selected
            // filter.
            this.buttonViewMode.IsEnabled = false;
        }

        /// <summary>
        /// Forces the project submenu open whenever the pointer enters its parent entry.
        /// </summary>
        private void ProjectMenuItemClick(object sender, RoutedEventArgs e) {
            projectMenuItem.IsSubmenuOpen = true;
        }

        /// <summary>
        /// Builds an assign entry from a view filter: its title becomes the header, its image URL
        /// the icon, and the filter itself goes in Tag, where AssignItemClick and UpdateControls
        /// read it back.
        /// </summary>
        private void AddMenuItem(Obvevan.Core.ViewFilter actionFilter) {
            RibbonMenuItem item = new RibbonMenuItem() { Header = actionFilter.GetTitle(), Tag = actionFilter, Image = ExtensionHelper.LoadBitmap(actionFilter.GetImageUrl()) };
            item.Click += this.AssignItemClick;
            this.buttonAssign.Items.Add(item);
            KeyTip.SetKey(item, buttonAssign.Items.Count.ToString());
        }

        /// <summary>
        /// Adds the clicked tag to each selected action and user. Selected items of any other type
        /// are skipped, and a header that is not an ITag makes the click do nothing.
        /// </summary>
        private void TagItemClick(object sender, RoutedEventArgs e) {
            RibbonMenuItem mi = sender as RibbonMenuItem;
            if (mi != null && mi.Header is ITag) {
                ITag tag = (ITag)mi.Header;
                foreach (IItemBase item in ModeBase.SelectedItems) {
                    IAction act = item as IAction;
                    if (act != null) {
                        act.Tags.Add(tag);
                    }
                    IUser user = item as IUser;
                    if (user != null) {
                        user.Tags.Add(tag);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the filter stored in the clicked entry's Tag to every selected item. Entries
        /// whose Tag is not an ActionFilter, and a null selection, leave the items unchanged.
        /// </summary>
        private void AssignItemClick(object sender, RoutedEventArgs e) {
            RibbonMenuItem mi = sender as RibbonMenuItem;
            if (mi != null && mi.Tag is Filters.ActionFilter) {
                Filters.ActionFilter filter = (Filters.ActionFilter)mi.Tag;
                if (filter != null && ModeBase.SelectedItems != null) {
                    foreach (IItemBase item in ModeBase.SelectedItems) {
                        filter.Assign(item);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the tag control's selection into Communicator, which is the reverse of
        /// RefreshSelectedTags.
        /// </summary>
        private void TagListChanged() {
            Communicator.SelectedTags = tagsFilter.SelectedTags.Cast<ITag>();
        }

        /// <summary>
        /// Runs before the Communicator is replaced. It removes every handler that
        /// OnCommunicatorChanged adds, so events from the old instance no longer reach this ribbon.
        /// Both methods must keep the same set of handlers.
        /// </summary>
        protected internal override void OnCommunicatorChanging() {
            base.OnCommunicatorChanging();
            if (Communicator != null) {
                Communicator.SelectedTodoViewModeChanged -= this.CommunicatorSelectedTodoViewModeChanged;
                Communicator.Unlocked -= this.CommunicatorUnlocked;
                Communicator.Locked -= this.CommunicatorLocked;
                Communicator.ProjectAdded -= this.OnProjectAdded;
                Communicator.ProjectChanged -= this.OnProjectChanged;
                Communicator.ProjectDeleted -= this.OnProjectDeleted;

                Communicator.Tags.CollectionChanged -= this.CommunicatorTagsChanged;
                UpdateProjectList();
            }
        }

        /// <summary>
        /// Adding, deleting or renaming a project rebuilds the whole submenu rather than editing a
        /// single entry.
        /// </summary>
        private void OnProjectDeleted(IProject sender) {
            UpdateProjectList();
        }

        private void OnProjectChanged(IProject item, string fieldname) {
            // Only a change to Title or Color rebuilds the list, as the entries show both. Changes
            // to any other field leave the existing entries as they are.
            if (fieldname == "Title" || fieldname == "Color") {
                UpdateProjectList();
            }
        }

        private void OnProjectAdded(IProject sender) {
            UpdateProjectList();
        }

        /// <summary>
        /// Runs after the Communicator is replaced. It subscribes to the new instance, then
        /// refreshes every part of the ribbon that depends on it.
        /// </summary>
        protected internal override void OnCommunicatorChanged() {
            base.OnCommunicatorChanged();
            if (Communicator != null) {
                Communicator.SelectedTodoViewModeChanged += this.CommunicatorSelectedTodoViewModeChanged;
                Communicator.Unlocked += this.CommunicatorUnlocked;
                Communicator.Locked += this.CommunicatorLocked;
                Communicator.ProjectAdded += this.OnProjectAdded;
                Communicator.ProjectChanged += this.OnProjectChanged;
                Communicator.ProjectDeleted += this.OnProjectDeleted;
                
                Communicator.Tags.CollectionChanged += this.CommunicatorTagsChanged;
                UpdateProjectList();
            }
            // With no Communicator, or with tags that are not an ObservableCollection of ITag, the
            // tag filter gets null.
            this.tagsFilter.Tags = Communicator == null ? null : Communicator.Tags as System.Collections.ObjectModel.ObservableCollection<ITag>;
            this.UpdateTags();
            this.UpdateViewMode();
            this.UpdateCreateButton();
            this.RefreshSelectedTags();            

            // The assign filters keep their own Communicator reference, so each one is pointed at
            // the new instance. Entries with no ActionFilter in Tag, such as the project submenu,
            // are skipped.
            foreach (MenuItem mi in this.buttonAssign.Items) {
                Filters.ActionFilter filter = mi.Tag as Filters.ActionFilter;
                if (filter != null) {
                    filter.Communicator = Communicator;
                }
            }           
        }

        private void UpdateProjectList() {
            this.projectMenuItem.Items.Clear();
            // While locked the submenu stays empty. CommunicatorUnlocked fills it again.
            if (!Communicator.IsLocked) {
                foreach (IProject project in Communicator.TodoManager.GetProjects()) {
                    Filters.ReviewProjectFilter projectFilter = new Filters.ReviewProjectFilter(project);

                    RibbonMenuItem mi = new RibbonMenuItem();
                    mi.Header = projectFilter.GetTitle();
                    mi.Tag = projectFilter;
                    // The filter's icon is tinted with the project's color at full opacity. A null
                    // project keeps the plain icon.
                    mi.Image = project == null ? ExtensionHelper.LoadBitmap(projectFilter.GetImageUrl()) : ImageColorizer.Colorize(ExtensionHelper.LoadBitmap(projectFilter.GetImageUrl()), new System.Windows.Media.Color() {A = 255, R = project.Color.Red , G=project.Color.Green , B=project.Color.Blue});
                    mi.Click += this.AssignItemClick;
                    projectMenuItem.Items.Add(mi);
                    // Key tips count from 1 within the submenu, so the third project gets key 3.
                    KeyTip.SetKey(mi, projectMenuItem.Items.Count.ToString());
                }
            }
        }

        /// <summary>
        /// Unlocking refreshes the tag selection and the project list, which stayed empty while
        /// locked. The list is also rebuilt on project events or a Communicator change.
        /// </summary>
        private void CommunicatorUnlocked() {
            this.RefreshSelectedTags();
            this.UpdateProjectList();
        }

        /// <summary>
        /// Locking only refreshes the create button here. The other enable states follow from
        /// UpdateControls, which checks IsLocked.
        /// </summary>
        private void CommunicatorLocked() {
            this.UpdateCreateButton();
        }

        private void CommunicatorTagsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            this.UpdateTags();
        }

        /// <summary>
        /// Recreates one tag entry per Communicator tag, with the ITag itself as the header that
        /// TagItemClick reads. With no Communicator the old entries stay.
        /// </summary>
        private void UpdateTags() {
            if (Communicator != null) {
                buttonTag.Items.Clear();
                foreach (ITag tag in Communicator.Tags) {
                    RibbonMenuItem mi = new RibbonMenuItem();
                    mi.Header = tag;
                    mi.Click += this.TagItemClick;
                    this.buttonTag.Items.Add(mi);
                }
            }
        }

        /// <summary>
        /// A change of view mode can change the selected tags, which item type is created and which
        /// sorters exist, so all three are refreshed.
        /// </summary>
        private void CommunicatorSelectedTodoViewModeChanged() {
            this.RefreshSelectedTags();
            this.UpdateCreateButton();
            this.UpdateViewMode();
        }

        /// <summary>
        /// Always assigns a new TagList, empty when there is no Communicator or no selection, so
        /// the control never shares a list with Communicator.
        /// </summary>
        private void RefreshSelectedTags() {
            var tags = new Obvevan.Core.Poco.TagList(null);
            if (Communicator != null && Communicator.SelectedTags != null) {
                foreach (ITag tag in Communicator.SelectedTags) {
                    tags.Add(tag);
                }
            }
            tagsFilter.SelectedTags = tags;
        }

        private void ButtonDeleteClick(object sender, RoutedEventArgs e) {
            // ModeBase must be a TodoMode. The same cast is used in every button handler
            // below.
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.DeleteItems();
        }

        private void ButtonDuplicateClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.DuplicateItems();
        }

        private void ButtonConvertClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.ConvertItem();
        }

        /// <summary>
        /// Sets the enable state of each command from flags describing which item types are in the
        /// selection.
        /// </summary>
        protected internal override void UpdateControls(bool containsTag, bool containsAction, bool containsActionTemplate, bool containsUser) {
            // Delete is enabled if the selection holds any of the four item types. Convert,
            // duplicate, done and do-today need an action.
            this.buttonDelete.IsEnabled = containsAction || containsActionTemplate || containsTag || containsUser;
            this.buttonConvert.IsEnabled = containsAction;
            this.buttonDuplicate.IsEnabled = containsAction;
            this.buttonCheckDone.IsEnabled = containsAction;
            this.buttonDoToday.IsEnabled = containsAction;
            this.buttonPriority.IsEnabled = containsAction || containsActionTemplate || containsUser;
            this.buttonDailyReview.IsEnabled = false;
            // Weekly review, the text filter, the tag filter and multi-create need an unlocked
            // Communicator, whatever is selected.
            this.buttonWeeklyReview.IsEnabled = Communicator != null && !Communicator.IsLocked;
            this.textBoxTextFilter.IsEnabled = Communicator != null && !Communicator.IsLocked;
            this.tagsFilter.IsEnabled = Communicator != null && !Communicator.IsLocked;
            this.buttonTag.IsEnabled = containsAction || containsUser;
            this.buttonCreateMulti.IsEnabled = Communicator != null && !Communicator.IsLocked;
            // An assign entry is enabled only if the selection is non-empty and every selected
            // item passes filter.Applies. For example, with two items selected where one fails,
            // the entry is disabled.
            bool any = false;
            foreach (MenuItem mi in this.buttonAssign.Items) {
                Filters.ActionFilter filter = mi.Tag as Filters.ActionFilter;
                if (filter != null) {
                    bool enabled = true;
                    if (ModeBase != null && ModeBase.SelectedItems != null && ModeBase.SelectedItems.Count > 0) {
                        if (ModeBase.SelectedItems.Any(i => filter.Applies(i) == false)) {
                            enabled = false;
                        }
                    } else {
                        enabled = false;
                    }
                    if (enabled == true) {
                        any = true;
                    }
                    mi.IsEnabled = enabled;
                }
                // Set on each pass, so the parent button ends up enabled only if at least one
                // filter entry before it was enabled.
                this.buttonAssign.IsEnabled = any;
            }
        }

        private void ButtonCheckDoneClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.MarkItemCompleted();
        }

        private void ButtonDoTodayClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.DoTodayOnItem();
        }

        private void ButtonPriorityUrgentClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.SetPriority(ActionPriorityType.Urgent);
        }

        private void ButtonPriorityHighClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.SetPriority(ActionPriorityType.High);
        }

        private void ButtonPriorityNormalClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.SetPriority(ActionPriorityType.Normal);
        }

        private void ButtonPriorityLowClick(object sender, RoutedEventArgs e) {
            TodoMode mode = (TodoMode)this.ModeBase;
            mode.SetPriority(ActionPriorityType.Low);
        }

        private void ButtonDailyReviewClick(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// A window that is no longer visible is dropped and replaced by a new one. A window that
        /// is still visible is left as it is, and no second window opens.
        /// </summary>
        private void ButtonWeeklyReviewClick(object sender, RoutedEventArgs e) {
            if (this.reviewWindow != null && !this.reviewWindow.IsVisible) {
                this.reviewWindow = null;
            }
            if (this.reviewWindow == null) {
                this.reviewWindow = new Obvevan.Client.Modes.Todo.WeeklyReview.WeeklyReviewWindow(Communicator);
                this.reviewWindow.Show();
            }
        }

        /// <summary>
        /// Each keystroke sends the whole text box content to Communicator.TextFilter.
        /// </summary>
        private void TextFilterTextChanged(object sender, TextChangedEventArgs e) {
            Communicator.TextFilter = this.textBoxTextFilter.Text;
        }

        /// <summary>
        /// Switches the main create button between creating an action and creating a user,
        /// depending on whether the mode's action view is active. Caption, tooltip, command and
        /// both images change together.
        /// </summary>
        internal void UpdateCreateButton() {
            // ModeBase must be a TodoMode, or this cast throws.
            if (((TodoMode)ModeBase).IsActionActive()) {
                this.buttonCreate.Content = Resources2.LocalizedText320();
                this.tooltipCreate.Title = Resources2.LocalizedText320();
                this.tooltipCreate.Description = Resources2.LocalizedText321();
                this.buttonCreate.Command = AppCommands.NewAction;
                this.buttonCreate.LargeImage = this.buttonCreate.SmallImage = ExtensionHelper.LoadBitmap(@"Obvevan/Images/Action16.png");
            } else {
                this.buttonCreate.Content = Resources2.LocalizedText325();
                this.tooltipCreate.Title = Resources2.LocalizedText325();
                this.tooltipCreate.Description = Resources2.LocalizedText326();
                this.buttonCreate.Command = AppCommands.NewUser;
                this.buttonCreate.LargeImage = this.buttonCreate.SmallImage = ExtensionHelper.LoadBitmap(@"Obvevan/Images/User16.png");
            }
            // Uses the same unlocked check as UpdateControls, so a lock seen here also disables
            // multi-create.
            this.buttonCreateMulti.IsEnabled = Communicator != null && !Communicator.IsLocked;
        }

        /// <summary>
        /// Lists the sorters of the selected filter as checkable entries, with the current sorter
        /// checked. Each entry carries its sorter in Tag for ViewSorterClick.
        /// </summary>
        private void UpdateViewMode() {
            this.buttonViewMode.Items.Clear();
            if (Communicator != null) {
                if (Communicator.SelectedActionFilter != null) {
                    foreach (IViewSorter sorter in Communicator.SelectedActionFilter.AvailableSorters) {
                        RibbonMenuItem mi = new RibbonMenuItem();
                        mi.Header = sorter.GetTitle();
                        mi.Tag = sorter;
                        if (sorter is ActionSorter) {
                            mi.Image = ItemRibbon.imageVisual;
                        } else {
                            mi.Image = ItemRibbon.imageList;
                        }
                        mi.IsCheckable = true;
                        mi.IsChecked = (Communicator.SelectedActionFilter.CurrentSorter == sorter);
                        mi.Click += this.ViewSorterClick;
                        this.buttonViewMode.Items.Add(mi);
                    }
                }
            }
            // A single sorter leaves nothing to choose, so the button is enabled only when there
            // are two or more. For example, one sorter gives a count of 1, and the button stays
            // disabled.
            this.buttonViewMode.IsEnabled = this.buttonViewMode.Items.Count > 1;
        }

        /// <summary>
        /// Makes the clicked sorter current for the selected filter, then asks Communicator to
        /// refresh the list so the new order shows.
        /// </summary>
        private void ViewSorterClick(object sender, RoutedEventArgs e) {
            RibbonMenuItem mi = sender as RibbonMenuItem;
            if (mi != null && mi.Tag is IViewSorter) {
                IViewSorter sorter = (IViewSorter)mi.Tag;
                if (sorter != null) {
                    Communicator.SelectedActionFilter.CurrentSorter = sorter;
                    Communicator.RefreshList();
                }
            }
        }
    }
}
