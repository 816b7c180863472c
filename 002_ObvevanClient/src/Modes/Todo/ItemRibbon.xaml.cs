using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Odyssey.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Client.Modes.Todo.WeeklyReview;
using Obvevan.Client.Modes.Users.Filters;
using Obvevan.Core;
using Obvevan.Core.Poco;
using PriorityType = Obvevan.Addins.Sdk.ActionPriorityType;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ItemRibbon.xaml
    /// </summary>
    public partial class ItemRibbon
    {
        /// <summary>
        /// Loaded once for the type and shared by every instance; UpdateViewMode and
        /// UpdateFilterOptions reuse these two bitmaps for their menu entries instead of loading a
        /// bitmap per entry.
        /// </summary>
        private static readonly BitmapSource imageVisual = "InvItems_128x128".LoadBitmap();
        private static readonly BitmapSource imageList = "to-do-option_128x128".LoadBitmap();

        /// <summary>
        /// Holds the one weekly review window opened from this ribbon, so repeated clicks do not
        /// stack windows; ButtonWeeklyReviewClick drops it once it is no longer visible.
        /// </summary>
        private WeeklyReviewWindow reviewWindow;
        /// <summary>
        /// Last entry of the action assign list; it has no Tag filter of its own and acts as a
        /// submenu whose children UpdateProjectList rebuilds from the communicator's projects.
        /// </summary>
        private RibbonMenuItem projectMenuItem;
        /// <summary>
        /// Built once in the constructor and reused; UpdateControls copies these items into
        /// buttonAssign whenever actions are in the selection.
        /// </summary>
        private List<RibbonMenuItem> assignListAction;
        /// <summary>
        /// Built once in the constructor; shown in buttonAssign when users but no actions are
        /// selected.
        /// </summary>
        private List<RibbonMenuItem> assignListUser;
        /// <summary>
        /// Reference to whichever of the two lists currently fills buttonAssign, compared by
        /// reference so the menu is only cleared and refilled when the selection switches between
        /// the action and user kinds.
        /// </summary>
        private List<RibbonMenuItem> assignListCurrent;
        /// <summary>
        /// Last entry of the user assign list; a submenu with no Tag filter whose children
        /// UpdateContactGroupList rebuilds from the user contact groups.
        /// </summary>
        private RibbonMenuItem contactGroupMenuItem;

        /// <summary>
        /// Default Ctor
        /// </summary>
        public ItemRibbon()
        {
            // Must run first, since it creates the named controls that every following line
            // assigns to.
            InitializeComponent();

            // RibbonTab title
            Title = "TITLE_TODO_TODOS".Localize();
            groupConfigure.Title = "CAPTION_CONFIGURE".Localize();
            groupFilter.Title = "CAPTION_FILTER".Localize();
            groupManage.Title = "CAPTION_MANAGE".Localize();
            groupReview.Title = "WEEK_REVIEW_CAPTION".Localize();

            // Create Menu
            buttonCreateMulti.Content = "CREATE".Localize();
            buttonCreateAction.Header = "ACTION_SINGLE".Localize();
            buttonCreateProject.Header = "PROJECT_SINGLE".Localize();
            buttonCreateTag.Header = "TAG_SINGLE".Localize();
            buttonCreateTemplate.Header = "ACTION_TEMPLATE".Localize();
            buttonCreateUser.Header = "USER_SINGLE".Localize();
            buttonCreateUserGroup.Header = "CONTACT_GROUP_SINGLE".Localize();

            // Manage-Group
            buttonDelete.Content = "DELETE".Localize();
            buttonConvert.Content = "CONVERT".Localize();
            buttonDuplicate.Content = "DUPLICATE".Localize();

            // Configure-Group
            buttonCheckDone.Content = "CHECK_DONE".Localize();
            buttonDoToday.Content = "DO_TODAY".Localize();
            buttonPriority.Content = "PRIORITY".Localize();
            buttonPriorityUrgent.Header = "PRIORITY_URGENT".Localize();
            buttonPriorityHigh.Header = "PRIORITY_HIGH".Localize();
            buttonPriorityNormal.Header = "PRIORITY_NORMAL".Localize();
            buttonPriorityLow.Header = "PRIORITY_LOW".Localize();
            buttonAssign.Content = "CAPTION_ASSIGN".Localize();
            buttonTag.Content = "CAPTION_TAGS_SELECT".Localize();
            buttonViewMode.Content = "CAPTION_VIEWMODE".Localize();

            // Filter-Group
            buttonFilterOption.Content = "CAPTION_FILTER_OPTIONS".Localize();

            // Review-Group
            buttonDailyReview.Content = "DAILY_REVIEW".Localize();
            buttonWeeklyReview.Content = "WEEK_REVIEW_CAPTION".Localize();

            // Create-ToolTips
            tooltipCreateMulti.Title = "CREATE".Localize();
            tooltipCreateMulti.Description = "CREATE_MULTI_DESCRIPTION".Localize();

            // Manage-ToolTips
            tooltipDelete.Title = "DELETE".Localize();
            tooltipDelete.Description = "DELETE_DESCRIPTION".Localize();
            tooltipConvert.Title = "CONVERT".Localize();
            tooltipConvert.Description = "CONVERT_DESCRIPTION".Localize();
            tooltipDuplicate.Title = "DUPLICATE".Localize();
            tooltipDuplicate.Description = "DUPLICATE_DESCRIPTION".Localize();
            
            // Configuration-ToolTips
            tooltipCheckDone.Title = "CHECK_DONE".Localize();
            tooltipCheckDone.Description = "CHECK_DONE_DESCRIPTION".Localize();
            tooltipDoToday.Title = "DO_TODAY".Localize();
            tooltipDoToday.Description = "DO_TODAY_DESCRIPTION".Localize();
            tooltipPriority.Title = "PRIORITY".Localize();
            tooltipPriority.Description = "PRIORITY_DESCRIPTION".Localize();
            tooltipAssign.Title = "CAPTION_ASSIGN".Localize();
            tooltipAssign.Description = "CAPTION_ASSIGN_DESCRIPTION".Localize();
            tooltipTag.Title = "CAPTION_TAGS_SELECT".Localize();
            tooltipTag.Description = "CAPTION_TAGS_SELECT_DESCRIPTION".Localize();
            tooltipViewMode.Title = "CAPTION_VIEWMODE".Localize();
            tooltipViewMode.Description = "CAPTION_VIEWMODE_DESCRIPTION".Localize();

            // Filter-ToolTips
            tooltipFilterOption.Title = "CAPTION_FILTER_OPTIONS".Localize();
            tooltipFilterOption.Description = "CAPTION_FILTER_OPTIONS_DESCRIPTION".Localize();

            // Review-ToolTips
            tooltipDailyReview.Title = "DAILY_REVIEW".Localize();
            tooltipDailyReview.Description = "DAILY_REVIEW_DESCRIPTION".Localize();
            tooltipWeeklyReview.Title = "WEEK_REVIEW_CAPTION".Localize();
            tooltipWeeklyReview.Description = "WEEK_REVIEW_DESCRIPTION".Localize();

            // Help Text for ContentControls
            HelpProvider.SetHelp(
                "TAGS_FILTER_TITLE".Localize(), 
                "TAGS_FILTER_HELP".Localize(), 
                null, imageTagsFilter, tagsFilter);
            // The text box gets a third text, its title again, where the tags filter gets null.
            HelpProvider.SetHelp(
                "TEXT_FILTER_TITLE".Localize(),
                "TEXT_FILTER_HELP".Localize(),
                "TEXT_FILTER_TITLE".Localize(), imageTextFilter, textBoxTextFilter);

            // Assign Menu
            buttonCreateAction.Command = MenuCommands.CreateAction;
            buttonCreateProject.Command = MenuCommands.CreateProject;
            buttonCreateTag.Command = MenuCommands.CreateTag;
            buttonCreateTemplate.Command = MenuCommands.CreateActionTemplate;
            buttonCreateUser.Command = MenuCommands.CreateUser;
            buttonCreateUserGroup.Command = MenuCommands.CreateContactGroup;

            // Given an empty list before TagListChanged is subscribed on the next line, so this
            // initial value cannot be pushed to a Communicator that may not be set yet.
            tagsFilter.SelectedTags = new TagList(null);
            tagsFilter.TagListChanged += TagListChanged;

            // Stays disabled until UpdateViewMode finds more than one sorter to choose from.
            buttonViewMode.IsEnabled = false;

            // Both lists must exist before any UpdateProjectList or UpdateContactGroupList call,
            // because those write into projectMenuItem and contactGroupMenuItem created here.
            CreateAssignListAction();
            CreateAssignListUser();
        }

        /// <summary>
        /// Fills the Assign List
        /// </summary>
        private void CreateAssignListAction()
        {
            // Each AddAssignMenuItem call appends one entry with its filter in Tag, so the five
            // filters get key tips "1" to "5" by position.
            assignListAction = new List<RibbonMenuItem>();
            AddAssignMenuItem(assignListAction, new DoNextFilter());
            AddAssignMenuItem(assignListAction, new ReviewSomedayFilter());
            AddAssignMenuItem(assignListAction, new ReviewDelegatedFilter());
            AddAssignMenuItem(assignListAction, new ReviewScheduledFilter());
            AddAssignMenuItem(assignListAction, new ReviewHoldFilter());
            // The project submenu comes last; its key tip is the list count after adding it, which
            // is "6" here.
            projectMenuItem = new RibbonMenuItem
                                  {
                                      Header = "CAPTION_MOVE_TO_PROJECT".Localize(),
                                      Image = "Projects_128x128_Closed".LoadBitmap()
                                  };
            // Opening on hover lets the user reach the projects without a separate click;
            // SubmenuEnter just sets IsSubmenuOpen on the sender.
            projectMenuItem.MouseEnter += SubmenuEnter;
            assignListAction.Add(projectMenuItem);
            KeyTip.SetKey(projectMenuItem, assignListAction.Count.ToString());
        }

        /// <summary>
        /// Fills the Assign List
        /// </summary>
        private void CreateAssignListUser()
        {
            // Three filter entries get key tips "1" to "3", and the contact group submenu added
            // after them gets "4".
            assignListUser = new List<RibbonMenuItem>();
            AddAssignMenuItem(assignListUser, new PrivateFilter());
            AddAssignMenuItem(assignListUser, new BusinessFilter());
            AddAssignMenuItem(assignListUser, new OtherFilter());
            contactGroupMenuItem = new RibbonMenuItem
                                       {
                                           Header = "CAPTION_MOVE_TO_GROUP".Localize(),
                                           Image = "Groups_128x128_Closed".LoadBitmap()
                                       };
            contactGroupMenuItem.MouseEnter += SubmenuEnter;
            assignListUser.Add(contactGroupMenuItem);
            KeyTip.SetKey(contactGroupMenuItem, assignListUser.Count.ToString());
        }

        /// <summary>
        /// Submenue entered, open it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SubmenuEnter(object sender, RoutedEventArgs e)
        {
            ((RibbonMenuItem)sender).IsSubmenuOpen = true;
        }

        /// <summary>
        /// Adds the AssignMenuItem created from filter to the menu
        /// </summary>
        /// <param name="list"></param>
        /// <param name="actionFilter"></param>
        private void AddAssignMenuItem(ICollection<RibbonMenuItem> list, ViewFilter actionFilter)
        {
            // The filter is kept in Tag so AssignItemClick can apply it to the selection and
            // UpdateControls can ask it whether assignment is possible.
            var menuItem = new RibbonMenuItem
                               {
                                   Header = actionFilter.GetTitle(),
                                   Tag = actionFilter,
                                   Image = actionFilter.GetImageUrl().LoadBitmap()
                               };
            menuItem.Click += AssignItemClick;
            list.Add(menuItem);

            // The key tip is the count after the add, which makes it the entry's one-based
            // position in the list.
            KeyTip.SetKey(menuItem, list.Count.ToString());
        }

        /// <summary>
        /// Handles entries of the tag menu, whose Header holds the ITag itself as set in
        /// UpdateTags.
        /// </summary>
        private void TagItemClick(object sender, RoutedEventArgs e)
        {
            var item = sender as RibbonMenuItem;
            if (item != null)
            {
                var tag = item.Header as ITag;
                if (tag != null)
                {
                    // Each selected item gets the tag in whichever of IAction and IContact it
                    // implements; items that are neither are skipped.
                    foreach (var selectedItem in ModeBase.SelectedItems)
                    {
                        var actionSelected = selectedItem as IAction;
                        if (actionSelected != null)
                        {
                            actionSelected.Tags.Add(tag);
                        }

                        var contactSelected = selectedItem as IContact;
                        if (contactSelected != null)
                        {
                            contactSelected.Tags.Add(tag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The item has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssignItemClick(object sender, RoutedEventArgs e)
        {
            var item = sender as RibbonMenuItem;
            if (item != null)
            {
                // The Tag can be a fixed filter from AddAssignMenuItem or a project or contact
                // group filter from the submenus; items without a ViewFilter in Tag do nothing.
                var viewFilter = item.Tag as ViewFilter;
                if (viewFilter != null)
                {
                    // With no selection collection nothing is assigned; otherwise the filter is
                    // applied to every selected item in turn.
                    if (ModeBase.SelectedItems != null)
                    {
                        foreach (var selectedItem in ModeBase.SelectedItems)
                        {
                            viewFilter.Assign(selectedItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised by the tags filter control; copies its selection to the communicator.
        /// </summary>
        private void TagListChanged()
        {
            // Cast is deferred, so the communicator receives a sequence over the TagList instance
            // the control holds at this moment.
            Communicator.SelectedTags = tagsFilter.SelectedTags.Cast<ITag>();
        }

        /// <summary>
        /// Activated when the underlying communicator changes
        /// </summary>
        protected internal override void OnCommunicatorChanging()
        {
            // Runs while the outgoing communicator is still set, which is the only point where its
            // events can be detached; OnCommunicatorChanged attaches the same set to the new one.
            base.OnCommunicatorChanging();

            // Each handler removed here is added in OnCommunicatorChanged, so this list and that
            // one must stay the same or the old communicator keeps calling into this ribbon.
            if (Communicator != null)
            {
                Communicator.SelectedTodoViewModeChanged -= CommunicatorSelectedTodoViewModeChanged;
                Communicator.Unlocked -= CommunicatorUnlocked;
                Communicator.Locked -= CommunicatorLocked;
                Communicator.ProjectAdded -= OnProjectAdded;
                Communicator.ProjectChanged -= OnProjectChanged;
                Communicator.ProjectDeleted -= OnProjectDeleted;
                Communicator.UserContactGroupAdded -= OnUserContactGroupAdded;
                Communicator.UserContactGroupChanged -= OnUserContactGroupChanged;
                Communicator.UserContactGroupDeleted -= OnUserContactGroupDeleted;
                ((INotifyCollectionChanged)Communicator.Tags).CollectionChanged -= CommunicatorTagsChanged;

                // Rebuilds both submenus against the communicator being replaced.
                UpdateProjectList();
                UpdateContactGroupList();
            }
        }

        /// <summary>
        /// When a project has been deleted
        /// We must update the list
        /// </summary>
        /// <param name="sender"></param>
        private void OnProjectDeleted(IProject sender)
        {
            UpdateProjectList();
        }

        /// <summary>
        /// ProjectChanged, must be updated if Title changed
        /// </summary>
        /// <param name="item"></param>
        /// <param name="fieldname"></param>
        private void OnProjectChanged(IProject item, string fieldname)
        {
            // Only a Title change rebuilds the project submenu; changes to other fields leave it
            // as it is.
            if (fieldname == "Title")
            {
                UpdateProjectList();
            }
        }

        /// <summary>
        /// When a project has been added
        /// We must update the list
        /// </summary>
        /// <param name="sender"></param>
        private void OnProjectAdded(IProject sender)
        {
            UpdateProjectList();
        }

        /// <summary>
        /// When a contactGroup has been deleted
        /// We must update the list
        /// </summary>
        /// <param name="sender"></param>
        private void OnUserContactGroupDeleted(IContactGroup sender)
        {
            UpdateContactGroupList();
        }

        /// <summary>
        /// ContactGroup changed, must be updated if Title changed
        /// </summary>
        /// <param name="item"></param>
        /// <param name="fieldname"></param>
        private void OnUserContactGroupChanged(IContactGroup item, string fieldname)
        {
            // As for projects, only a Title change rebuilds the contact group submenu.
            if (fieldname == "Title")
            {
                UpdateContactGroupList();
            }
        }

        /// <summary>
        /// When a contactGroup has been added
        /// We must update the list
        /// </summary>
        /// <param name="sender"></param>
        private void OnUserContactGroupAdded(IContactGroup sender)
        {
            UpdateContactGroupList();
        }

        /// <summary>
        /// Activated when the underlying communicator has changed
        /// </summary>
        protected internal override void OnCommunicatorChanged()
        {
            // Mirrors OnCommunicatorChanging: attaches the handlers, then refreshes every menu and
            // control that depends on the communicator.
            base.OnCommunicatorChanged();

            // With no communicator no handlers are attached and the submenus and text filter are
            // not touched, but the steps after this block still run.
            if (Communicator != null)
            {
                Communicator.SelectedTodoViewModeChanged += CommunicatorSelectedTodoViewModeChanged;
                Communicator.Unlocked += CommunicatorUnlocked;
                Communicator.Locked += CommunicatorLocked;
                Communicator.ProjectAdded += OnProjectAdded;
                Communicator.ProjectChanged += OnProjectChanged;
                Communicator.ProjectDeleted += OnProjectDeleted;
                Communicator.UserContactGroupAdded += OnUserContactGroupAdded;
                Communicator.UserContactGroupChanged += OnUserContactGroupChanged;
                Communicator.UserContactGroupDeleted += OnUserContactGroupDeleted;
                ((INotifyCollectionChanged)Communicator.Tags).CollectionChanged += CommunicatorTagsChanged;

                // Fills the project and contact group submenus from the new communicator, or
                // leaves them empty when it is locked.
                UpdateProjectList();
                UpdateContactGroupList();
                // Shows the new communicator's current text filter in the text box.
                textBoxTextFilter.Text = Communicator.TextFilter;
            }
            // The tag control receives null when there is no communicator or its Tags is not an
            // ObservableCollection of ITag.
            tagsFilter.Tags = (Communicator != null ? Communicator.Tags : null) as ObservableCollection<ITag>;

            // The order here is fixed: tags menu, view modes with filter options, the create
            // button, then the selected tags from the new communicator.
            UpdateTags();
            UpdateViewMode();
            UpdateCreateButton();
            RefreshSelectedTags();

            // set CommunicatorBase to ActionFilter in "Move To..." menu
            foreach (System.Windows.Controls.MenuItem item in buttonAssign.Items)
            {
                // Only entries whose Tag is an ActionFilter are pointed at the new communicator;
                // submenu entries without a Tag and other filter types are passed over.
                var filter = item.Tag as ActionFilter;
                if (filter != null)
                {
                    filter.Communicator = Communicator;
                }
            }
        }

        /// <summary>
        /// Update RibbonMenu for Projects
        /// </summary>
        private void UpdateProjectList()
        {
            // The submenu is emptied first, so a locked communicator leaves it with no projects.
            projectMenuItem.Items.Clear();

            if (!Communicator.IsLocked)
            {
                // Add the Projects to selection
                foreach (var project in Communicator.TorlaLin.GetProjects())
                {
                    // Each project gets its own ReviewProjectFilter, which AssignItemClick later
                    // applies to the selection.
                    var filter = new ReviewProjectFilter(project);
                    var menuItem = new RibbonMenuItem();
                    menuItem.Header = filter.GetTitle();
                    menuItem.Tag = filter;
                    // The icon is tinted with the project's color at full opacity, A = 255; for a
                    // null project the untinted icon is used.
                    menuItem.Image = (project != null
                                          ? ImageColorizer.Colorize(
                                              filter.GetImageUrl().LoadBitmap(),
                                              new System.Windows.Media.Color
                                                  {
                                                      A = 255,
                                                      R = project.Color.Red,
                                                      G = project.Color.Green,
                                                      B = project.Color.Blue
                                                  })
                                          : filter.GetImageUrl().LoadBitmap());
                    menuItem.Click += AssignItemClick;
                    projectMenuItem.Items.Add(menuItem);

                    // Key tips number the projects from "1" in the order the projects are
                    // returned.
                    KeyTip.SetKey(menuItem, projectMenuItem.Items.Count.ToString());
                }
            }
        }

        /// <summary>
        /// Update RibbonMenu for ContactGroups
        /// </summary>
        private void UpdateContactGroupList()
        {
            // Cleared first so a locked communicator leaves the submenu empty.
            contactGroupMenuItem.Items.Clear();

            if (!Communicator.IsLocked)
            {
                // Add the ContactGroups to selection
                var filter = new UserContactGroupFilter(null);
                // A filter built with a null contact group always comes first with key tip "1", so
                // the actual groups start at "2".
                var menuItem = new RibbonMenuItem();
                menuItem.Header = filter.GetTitle();
                menuItem.Tag = filter;
                menuItem.Image = filter.GetImageUrl().LoadBitmap();
                menuItem.Click += AssignItemClick;
                contactGroupMenuItem.Items.Add(menuItem);

                KeyTip.SetKey(menuItem, contactGroupMenuItem.Items.Count.ToString());

                // Each group gets its own UserContactGroupFilter, and its key tip is its position
                // in the submenu after the null-group entry.
                foreach (var contactGroup in Communicator.TorlaLin.GetUserContactGroups())
                {
                    filter = new UserContactGroupFilter(contactGroup);
                    menuItem = new RibbonMenuItem();
                    menuItem.Header = filter.GetTitle();
                    menuItem.Tag = filter;
                    menuItem.Image = filter.GetImageUrl().LoadBitmap();
                    menuItem.Click += AssignItemClick;
                    contactGroupMenuItem.Items.Add(menuItem);

                    KeyTip.SetKey(menuItem, contactGroupMenuItem.Items.Count.ToString());
                }
            }
        }

        /// <summary>
        /// Communicator is now unlocked
        /// so we should update all our variables
        /// to the ones selected in the todo view,
        /// and the project and contact group menus, empty while locked
        /// </summary>
        private void CommunicatorUnlocked()
        {
            // Restores the selected tags from the communicator and refills the two submenus that
            // stay empty while it is locked.
            RefreshSelectedTags();
            UpdateProjectList();
            UpdateContactGroupList();
        }

        /// <summary>
        /// Clear all states related to file, when file is locked
        /// </summary>
        private void CommunicatorLocked()
        {
            // Refreshes the create button, and RefreshSelectedTags hands the tags control an empty
            // list because the communicator is now locked.
            UpdateCreateButton();
            RefreshSelectedTags();
        }

        /// <summary>
        /// the Tags have changed update tag menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommunicatorTagsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateTags();
        }

        /// <summary>
        /// Update the Tag menu when tags changed
        /// </summary>
        private void UpdateTags()
        {
            // Without a communicator the tag menu is left unchanged rather than cleared.
            if (Communicator != null)
            {
                // Any change to the tag collection rebuilds the whole menu from the current tags.
                buttonTag.Items.Clear();

                foreach (var tag in Communicator.Tags)
                {
                    // The tag object itself is the Header, which TagItemClick reads back as an
                    // ITag.
                    var menuItem = new RibbonMenuItem {Header = tag};
                    menuItem.Click += TagItemClick;
                    buttonTag.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// SelectedTodoViewMode has changed,
        /// we should update all our variables
        /// to the ones selected in the todo view
        /// </summary>
        private void CommunicatorSelectedTodoViewModeChanged()
        {
            // A different view mode can mean different selected tags, a different create button
            // and a different set of sorters, so all three are refreshed.
            RefreshSelectedTags();
            UpdateCreateButton();
            UpdateViewMode();
        }

        /// <summary>
        /// Set the correct Tags
        /// </summary>
        private void RefreshSelectedTags()
        {
            // set SeletedTags to TagControl without recursion
            var selectedTags = new TagList(null);
            // The tag control is given an empty list when there is no communicator, no selection
            // on it, or it is locked.
            if (Communicator != null && Communicator.SelectedTags != null && !Communicator.IsLocked)
            {
                foreach (var tag in Communicator.SelectedTags)
                {
                    selectedTags.Add(tag);
                }
            }
            // A new TagList is assigned instead of editing the current one in place.
            tagsFilter.SelectedTags = selectedTags;
        }

        /// <summary>
        /// Delete has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonDeleteClick(object sender, RoutedEventArgs e)
        {
            // ModeBase must be an ItemBaseWindow; this cast is shared by all the button handlers
            // that pass the selection on.
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsDelete();
        }

        /// <summary>
        /// Duplicate has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonDuplicateClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsDuplicate();
        }

        /// <summary>
        /// Convert has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonConvertClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsConvert();
        }

        /// <summary>
        /// Called with flags for the kinds of items selected; action flags take precedence for the
        /// assign list, and when neither actions nor users are selected the assign list keeps
        /// whatever it showed before.
        /// </summary>
        protected internal override void UpdateControls(bool containsTag, bool containsAction, bool containsActionTemplate, bool containsUser)
        {
            // Update Move To Menu
            if (containsAction)
            {
                // The reference check skips rebuilding while the same kind stays selected, for
                // example while moving from one action to another.
                if (assignListCurrent != assignListAction)
                {
                    buttonAssign.Items.Clear();
                    assignListAction.ForEach(x => buttonAssign.Items.Add(x));
                    // Closes the project submenu that may still be open from hovering before the
                    // list is shown again.
                    projectMenuItem.IsSubmenuOpen = false;
                    assignListCurrent = assignListAction;
                }
            }
            else if (containsUser)
            {
                if (assignListCurrent != assignListUser)
                {
                    buttonAssign.Items.Clear();
                    assignListUser.ForEach(x => buttonAssign.Items.Add(x));
                    contactGroupMenuItem.IsSubmenuOpen = false;
                    assignListCurrent = assignListUser;
                }
            }

            // Update Manage-Group
            buttonDelete.IsEnabled = containsAction || containsActionTemplate || containsTag || containsUser;
            // Convert is only offered for actions; Duplicate also covers action templates.
            buttonConvert.IsEnabled = containsAction;
            buttonDuplicate.IsEnabled = containsAction || containsActionTemplate;

            // Update Configure-Group
            buttonCheckDone.IsEnabled = containsAction;
            buttonDoToday.IsEnabled = containsAction;
            // Priority applies to actions, action templates and users.
            buttonPriority.IsEnabled = containsAction || containsActionTemplate || containsUser;
            buttonDailyReview.IsEnabled = false;
            // These three controls need an unlocked communicator regardless of what is selected.
            buttonWeeklyReview.IsEnabled = Communicator != null && !Communicator.IsLocked;
            textBoxTextFilter.IsEnabled = Communicator != null && !Communicator.IsLocked;
            tagsFilter.IsEnabled = Communicator != null && !Communicator.IsLocked;
            // Tags can be added to actions and users, matching the two interfaces TagItemClick
            // handles.
            buttonTag.IsEnabled = containsAction || containsUser;

            // Update create
            buttonCreateMulti.IsEnabled = Communicator != null && !Communicator.IsLocked;

            // update enabled state of assign menu
            // all menu items are disabled when items of the wrong type are selected
            // the and the type of selected items changes, we have to update them
            bool anyEnabled = false;
            // Only entries with a ViewFilter in Tag are checked; the project and contact group
            // submenus have none, so their enabled state is not changed here and does not count
            // towards anyEnabled.
            foreach (System.Windows.Controls.MenuItem item in buttonAssign.Items)
            {
                // Entries are checked against the whole current selection, one filter at a time.
                var filter = item.Tag as ViewFilter;
                if (filter != null)
                {
                    // The filter needs the current communicator before AssignmentPossible is asked.
                    filter.Communicator = Communicator;
                    bool enabled = true;
                    // An entry is enabled only if every selected item passes AssignmentPossible;
                    // one failing item disables it.
                    if (ModeBase != null && ModeBase.SelectedItems != null && ModeBase.SelectedItems.Count > 0)
                    {
                        if (ModeBase.SelectedItems.Any(x => !filter.AssignmentPossible(x))) enabled = false;
                    }
                    else
                    {
                        // An empty or missing selection disables every filter entry.
                        enabled = false;
                    }
                    // anyEnabled records whether at least one filter entry stays usable, for
                    // example two of five, so the Assign button is only disabled when none are.
                    if (enabled) anyEnabled = true;
                    item.IsEnabled = enabled;
                }
            }

            // disable the entire submenu when all are disabled
            buttonAssign.IsEnabled = anyEnabled;
        }

        /// <summary>
        /// CheckDone has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCheckDoneClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsCheckDone();
        }

        /// <summary>
        /// DoToday has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonDoTodayClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsDoToday();
        }

        /// <summary>
        /// SelectPriorityUrgent has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPriorityUrgentClick(object sender, RoutedEventArgs e)
        {
            // Each priority handler passes its own fixed priority value to the window.
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsSetPriority(PriorityType.Urgent);
        }

        /// <summary>
        /// SelectPriorityHigh has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPriorityHighClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsSetPriority(PriorityType.High);
        }

        /// <summary>
        /// SelectPriorityNormal has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPriorityNormalClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsSetPriority(PriorityType.Normal);
        }

        /// <summary>
        /// SelectPriorityLow has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonPriorityLowClick(object sender, RoutedEventArgs e)
        {
            var window = (ItemBaseWindow)ModeBase;
            window.OnSelectedItemsSetPriority(PriorityType.Low);
        }

        /// <summary>
        /// ButtonDailyReviewClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonDailyReviewClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ButtonWeeklyReviewClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonWeeklyReviewClick(object sender, RoutedEventArgs e)
        {
            // A window that is no longer visible is dropped, so the next step opens a fresh one.
            if (reviewWindow != null && !reviewWindow.IsVisible)
            {
                reviewWindow = null;
            }

            // While the previous window is still visible, a click does nothing.
            if (reviewWindow == null)
            {
                reviewWindow = new WeeklyReviewWindow(Communicator);
                reviewWindow.Show();
            }
        }

        /// <summary>
        /// The TextFilter has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextFilterTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Every text change is written straight to the communicator's text filter.
            Communicator.TextFilter = textBoxTextFilter.Text;
        }

        /// <summary>
        /// Switches the quick create button between creating an action and creating a user,
        /// depending on the context reported by the ItemBaseWindow behind ModeBase.
        /// </summary>
        internal void UpdateCreateButton()
        {
            // As in the click handlers, ModeBase must be an ItemBaseWindow here.
            var window = (ItemBaseWindow)ModeBase;
            // In contact context the quick-create button creates a user; otherwise it creates an
            // action.
            if (!window.GetInContactContext())
            {
                buttonCreate.Content = "ACTION_SINGLE".Localize();
                tooltipCreate.Title = "ACTION_SINGLE".Localize();
                tooltipCreate.Description = "CAPTION_CONTACT_NEW_DESCR".Localize();
                buttonCreate.Command = MenuCommands.CreateAction;
                buttonCreate.LargeImage = buttonCreate.SmallImage = "Custom_NewFileAssistant_128x128".LoadBitmap();
            }
            else
            {
                buttonCreate.Content = "USER_SINGLE".Localize();
                tooltipCreate.Title = "USER_SINGLE".Localize();
                tooltipCreate.Description = "TOOLTIP_TOOL_CREATE_USER_DESCR".Localize();
                buttonCreate.Command = MenuCommands.CreateUser;
                buttonCreate.LargeImage = buttonCreate.SmallImage = "InvUsers_128x128".LoadBitmap();
            }

            // The create dropdown is enabled on the same condition as in UpdateControls: a
            // communicator that is present and unlocked.
            buttonCreateMulti.IsEnabled = Communicator != null && !Communicator.IsLocked;
        }

        /// <summary>
        /// Lists the sorters of the selected action filter as checkable entries, with the active
        /// one checked, then rebuilds the filter options.
        /// </summary>
        internal void UpdateViewMode()
        {
            // Cleared first, so no communicator or no selected action filter leaves the menu
            // empty.
            buttonViewMode.Items.Clear();

            if (Communicator != null)
            {
                // Add menu entries
                if (Communicator.SelectedActionFilter != null)
                {
                    foreach (var viewSorter in Communicator.SelectedActionFilter.AvailableSorters)
                    {
                        var menuItem = new RibbonMenuItem {Header = viewSorter.GetTitle(), Tag = viewSorter};
                        // Calendar sorters get the visual image, all other sorters the list image.
                        menuItem.Image = viewSorter is ActionCalendarSorter ? imageVisual : imageList;
                        menuItem.IsCheckable = true;
                        // Interface operands compare by reference, so only the sorter object
                        // currently in use is checked.
                        menuItem.IsChecked = Communicator.SelectedActionFilter.CurrentSorter == viewSorter;
                        menuItem.Click += ViewSorterClick;
                        buttonViewMode.Items.Add(menuItem);
                    }
                }
                else
                {
                    // contact viewmode is currently not supported
                    var selectedUserFilter = Communicator.SelectedUserFilter;
                }
            }
            // Enabled only with at least two sorters; a single sorter leaves nothing to switch to.
            buttonViewMode.IsEnabled = buttonViewMode.Items.Count > 1;

            // Filter options depend on the same selected action filter, so they are rebuilt every
            // time the view modes are.
            UpdateFilterOptions();
        }

        /// <summary>
        /// Builds a checkable entry for each user-configurable option of the selected action
        /// filter, with the check mark showing whether the option is enabled.
        /// </summary>
        internal void UpdateFilterOptions()
        {
            buttonFilterOption.Items.Clear();

            if (Communicator != null && Communicator.SelectedActionFilter != null)
            {
                foreach (var filterOption in Communicator.SelectedActionFilter.AvailableFilterOptions)
                {
                    // only user configurable options should be visible
                    if (filterOption.IsUserConfigurable)
                    {
                        // The option object is kept in Tag for FilterOptionClick.
                        var menuItem = new RibbonMenuItem {Header = filterOption.Title, Tag = filterOption};
                        menuItem.Image = imageList;
                        menuItem.IsCheckable = true;
                        menuItem.IsChecked = filterOption.IsEnabled;
                        menuItem.Click += FilterOptionClick;
                        buttonFilterOption.Items.Add(menuItem);
                    }
                }
            }
            // Enabled when at least one option is shown; for example three options of which one is
            // user-configurable give one entry and an enabled button.
            buttonFilterOption.IsEnabled = buttonFilterOption.Items.Count > 0;
        }

        /// <summary>
        /// Applies a filter option toggle from the menu.
        /// </summary>
        private void FilterOptionClick(object sender, RoutedEventArgs e)
        {
            var item = sender as RibbonMenuItem;
            if (item != null)
            {
                var filterOption = item.Tag as ViewFilterOption;
                if (filterOption != null)
                {
                    // The option takes the item's checked state, so the menu entry and the option
                    // agree.
                    filterOption.IsEnabled = item.IsChecked;
                    // The list is refreshed so the changed option takes effect on the items shown.
                    Communicator.RefreshList();
                }
            }
        }

        /// <summary>
        /// Makes the clicked sorter the one in use for the selected action filter.
        /// </summary>
        private void ViewSorterClick(object sender, RoutedEventArgs e)
        {
            var item = sender as RibbonMenuItem;
            if (item != null)
            {
                var viewSorter = item.Tag as IViewSorter;
                if (viewSorter != null)
                {
                    // The sorter comes from the Tag set in UpdateViewMode, which only builds these
                    // entries while a selected action filter exists.
                    Communicator.SelectedActionFilter.CurrentSorter = viewSorter;
                    // Refreshing the list applies the new sort order.
                    Communicator.RefreshList();
                }
            }
        }
    }
}
