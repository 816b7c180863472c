// The client's readable names for the string table (Resources.resx). Each one reads its key
// through Resources2's ResourceManager and culture; a key the table lacks gives null.
namespace Obvevan.Client.Properties {
    internal static class Resources {
        private static string Get(string key) {
            return global::Resources2.ResourceManager().GetString(key, global::Resources2.Culture());
        }

        /// <summary>
        /// The culture of the neutral table, which holds every entry.
        /// </summary>
        internal static global::System.Globalization.CultureInfo DefaultLanguage() {
            return global::System.Globalization.CultureInfo.InvariantCulture;
        }

        internal static string About() {
            return Get("About");
        }

        internal static string AboutDescription() {
            return Get("AboutDescription");
        }

        internal static string ActionAdd() {
            return Get("ActionAdd");
        }

        internal static string ActionDescriptionHelp() {
            return Get("ActionDescriptionHelp");
        }

        internal static string ActionNameHelp() {
            return Get("ActionNameHelp");
        }

        internal static string ActionTagsHelp() {
            return Get("ActionTagsHelp");
        }

        internal static string ActionTypeHelp() {
            return Get("ActionTypeHelp");
        }

        internal static string ActionTypeHelpTitle() {
            return Get("ActionTypeHelpTitle");
        }

        internal static string ActionTypeHelpTopic() {
            return Get("ActionTypeHelpTopic");
        }

        internal static string AddDescription() {
            return Get("AddDescription");
        }

        internal static string AddSynchronizerTitle() {
            return Get("AddSynchronizerTitle");
        }

        internal static string AddTitle() {
            return Get("AddTitle");
        }

        internal static string Advanced() {
            return Get("Advanced");
        }

        internal static string Cancel() {
            return Get("Cancel");
        }

        internal static string CheckForBeta() {
            return Get("CheckForBeta");
        }

        internal static string ColorHelpTitle() {
            return Get("ColorHelpTitle");
        }

        internal static string DatabaseIntegrityCheck() {
            return Get("DatabaseIntegrityCheck");
        }

        internal static string DatabaseIntegrityDescription() {
            return Get("DatabaseIntegrityDescription");
        }

        internal static string DatabaseIntegrityTitle() {
            return Get("DatabaseIntegrityTitle");
        }

        internal static string DescriptionHelpTitle() {
            return Get("DescriptionHelpTitle");
        }

        internal static string Help() {
            return Get("Help");
        }

        internal static string HelpDescription() {
            return Get("HelpDescription");
        }

        internal static string NameHelpTitle() {
            return Get("NameHelpTitle");
        }

        internal static string Ok() {
            return Get("OK");
        }

        internal static string ParentHelpTitle() {
            return Get("ParentHelpTitle");
        }

        internal static string ProjectColorHelp() {
            return Get("ProjectColorHelp");
        }

        internal static string ProjectNameHelp() {
            return Get("ProjectNameHelp");
        }

        internal static string ProjectParentHelp() {
            return Get("ProjectParentHelp");
        }

        internal static string ProjectTagsHelp() {
            return Get("ProjectTagsHelp");
        }

        internal static string PropertyEditor() {
            return Get("PropertyEditor");
        }

        internal static string RemoveDescription() {
            return Get("RemoveDescription");
        }

        internal static string RemoveTitle() {
            return Get("RemoveTitle");
        }

        internal static string RepetitiveTaskNameHelp() {
            return Get("RepetitiveTaskNameHelp");
        }

        internal static string RepetitiveTaskNameHelpTitle() {
            return Get("RepetitiveTaskNameHelpTitle");
        }

        internal static string RequestFeature() {
            return Get("RequestFeature");
        }

        internal static string RequestFeatureDescription() {
            return Get("RequestFeatureDescription");
        }

        internal static string StorageType() {
            return Get("StorageType");
        }

        internal static string StorageTypeDescription() {
            return Get("StorageTypeDescription");
        }

        internal static string SynchronizerTitle() {
            return Get("SynchronizerTitle");
        }

        internal static string SynchronizerTypeNotLoaded() {
            return Get("SynchronizerTypeNotLoaded");
        }

        internal static string TagsHelpTitle() {
            return Get("TagsHelpTitle");
        }

        internal static string ToolsRibbonTitle() {
            return Get("ToolsRibbonTitle");
        }

        internal static string Update() {
            return Get("Update");
        }

        internal static string UpdateDescription() {
            return Get("UpdateDescription");
        }

        internal static string UpdateFrequency() {
            return Get("UpdateFrequency");
        }

        internal static string ActionFilterFolder {
            get { return Get("ActionFilterFolder"); }
        }

        internal static string ActionPriorityHigh {
            get { return Get("ActionPriorityHigh"); }
        }

        internal static string ActionPriorityLow {
            get { return Get("ActionPriorityLow"); }
        }

        internal static string ActionPriorityNormal {
            get { return Get("ActionPriorityNormal"); }
        }

        internal static string ActionPriorityUrgent {
            get { return Get("ActionPriorityUrgent"); }
        }

        internal static string ActionTemplateCreatePeriodsInAdvance {
            get { return Get("ActionTemplateCreatePeriodsInAdvance"); }
        }

        internal static string ActionTemplateDateEnd {
            get { return Get("ActionTemplateDateEnd"); }
        }

        internal static string ActionTemplateDateStart {
            get { return Get("ActionTemplateDateStart"); }
        }

        internal static string ActionTemplateFavorite {
            get { return Get("ActionTemplateFavorite"); }
        }

        internal static string ActionTemplatePeriod {
            get { return Get("ActionTemplatePeriod"); }
        }

        internal static string ActionTemplatePeriodProjectDay {
            get { return Get("ActionTemplatePeriodProjectDay"); }
        }

        internal static string ActionTemplatePeriodProjectMonth {
            get { return Get("ActionTemplatePeriodProjectMonth"); }
        }

        internal static string ActionTemplatePeriodProjectTargetDay {
            get { return Get("ActionTemplatePeriodProjectTargetDay"); }
        }

        internal static string ActionTemplatePeriodProjectTargetMonth {
            get { return Get("ActionTemplatePeriodProjectTargetMonth"); }
        }

        internal static string ActionTemplatePeriodProjectTargetWeek {
            get { return Get("ActionTemplatePeriodProjectTargetWeek"); }
        }

        internal static string ActionTemplatePeriodProjectTargetYear {
            get { return Get("ActionTemplatePeriodProjectTargetYear"); }
        }

        internal static string ActionTemplatePeriodProjectWeek {
            get { return Get("ActionTemplatePeriodProjectWeek"); }
        }

        internal static string ActionTemplatePeriodProjectYear {
            get { return Get("ActionTemplatePeriodProjectYear"); }
        }

        internal static string ActionTemplatePeriodTargetDay {
            get { return Get("ActionTemplatePeriodTargetDay"); }
        }

        internal static string ActionTemplatePeriodTargetMonth {
            get { return Get("ActionTemplatePeriodTargetMonth"); }
        }

        internal static string ActionTemplatePeriodTargetWeek {
            get { return Get("ActionTemplatePeriodTargetWeek"); }
        }

        internal static string ActionTemplatePeriodTargetYear {
            get { return Get("ActionTemplatePeriodTargetYear"); }
        }

        internal static string ActionTemplatePeriodTaskDay {
            get { return Get("ActionTemplatePeriodTaskDay"); }
        }

        internal static string ActionTemplatePeriodTaskMonth {
            get { return Get("ActionTemplatePeriodTaskMonth"); }
        }

        internal static string ActionTemplatePeriodTaskWeek {
            get { return Get("ActionTemplatePeriodTaskWeek"); }
        }

        internal static string ActionTemplatePeriodTaskYear {
            get { return Get("ActionTemplatePeriodTaskYear"); }
        }

        internal static string ActionTemplatePeriodType {
            get { return Get("ActionTemplatePeriodType"); }
        }

        internal static string ActionTemplatePriority {
            get { return Get("ActionTemplatePriority"); }
        }

        internal static string ActionTemplateProject {
            get { return Get("ActionTemplateProject"); }
        }

        internal static string ActionTemplateProjectDefault {
            get { return Get("ActionTemplateProjectDefault"); }
        }

        internal static string ActionTemplateTags {
            get { return Get("ActionTemplateTags"); }
        }

        internal static string ActionTemplateTitle {
            get { return Get("ActionTemplateTitle"); }
        }

        internal static string ActionTemplateType {
            get { return Get("ActionTemplateType"); }
        }

        internal static string ActionTemplateWithoutId {
            get { return Get("ActionTemplateWithoutId"); }
        }

        internal static string ActionWithoutId {
            get { return Get("ActionWithoutId"); }
        }

        internal static string CalendarDateFormLabel {
            get { return Get("CalendarDateFormLabel"); }
        }

        internal static string CalendarDateFormText {
            get { return Get("CalendarDateFormText"); }
        }

        internal static string cannotOpenReference {
            get { return Get("cannotOpenReference"); }
        }

        internal static string CheckTheDoneActions {
            get { return Get("CheckTheDoneActions"); }
        }

        internal static string CheckTheGoals {
            get { return Get("CheckTheGoals"); }
        }

        internal static string CheckTheNextActions {
            get { return Get("CheckTheNextActions"); }
        }

        internal static string CheckThePastEventsActions {
            get { return Get("CheckThePastEventsActions"); }
        }

        internal static string CheckTheSomedayMaybe {
            get { return Get("CheckTheSomedayMaybe"); }
        }

        internal static string ClearPersonalHead {
            get { return Get("ClearPersonalHead"); }
        }

        internal static string clickOrDrag {
            get { return Get("clickOrDrag"); }
        }

        internal static string CollectPapers {
            get { return Get("CollectPapers"); }
        }

        internal static string config_FileBackup {
            get { return Get("config_FileBackup"); }
        }

        internal static string config_LockObvevanWhenSystemLock {
            get { return Get("config_LockObvevanWhenSystemLock"); }
        }

        internal static string config_StartObvevanOnStartup {
            get { return Get("config_StartObvevanOnStartup"); }
        }

        internal static string config_TrayIconWithMainWindow {
            get { return Get("config_TrayIconWithMainWindow"); }
        }

        internal static string config_UnlockObvevanOnStartup {
            get { return Get("config_UnlockObvevanOnStartup"); }
        }

        internal static string ContactGroupWithoutId {
            get { return Get("ContactGroupWithoutId"); }
        }

        internal static string ContactImageDataMissing {
            get { return Get("ContactImageDataMissing"); }
        }

        internal static string ContactImageHashkeyMismatch {
            get { return Get("ContactImageHashkeyMismatch"); }
        }

        internal static string ContactImageHashkeyWithoutData {
            get { return Get("ContactImageHashkeyWithoutData"); }
        }

        internal static string ContactImageProblemCaption {
            get { return Get("ContactImageProblemCaption"); }
        }

        internal static string ContactWithoutId {
            get { return Get("ContactWithoutId"); }
        }

        internal static string CreateAsDoASAP {
            get { return Get("CreateAsDoASAP"); }
        }

        internal static string CreationDateFormLabel {
            get { return Get("CreationDateFormLabel"); }
        }

        internal static string CreationDateFormText {
            get { return Get("CreationDateFormText"); }
        }

        internal static string Default_Cancel {
            get { return Get("Default_Cancel"); }
        }

        internal static string Default_Delete {
            get { return Get("Default_Delete"); }
        }

        internal static string Default_Ok {
            get { return Get("Default_Ok"); }
        }

        internal static string DefaultSynchronizerName {
            get { return Get("DefaultSynchronizerName"); }
        }

        internal static string DelegateTaskFormText {
            get { return Get("DelegateTaskFormText"); }
        }

        internal static string DelegateTaskSelect {
            get { return Get("DelegateTaskSelect"); }
        }

        internal static string DoneFormLabel {
            get { return Get("DoneFormLabel"); }
        }

        internal static string DoneFormText {
            get { return Get("DoneFormText"); }
        }

        internal static string DurationFormLabel {
            get { return Get("DurationFormLabel"); }
        }

        internal static string DurationFormText {
            get { return Get("DurationFormText"); }
        }

        internal static string EMailAdd_EMail {
            get { return Get("EMailAdd_EMail"); }
        }

        internal static string EMailAdd_Title {
            get { return Get("EMailAdd_Title"); }
        }

        internal static string Favorite {
            get { return Get("Favorite"); }
        }

        internal static string FavoriteFormLabel {
            get { return Get("FavoriteFormLabel"); }
        }

        internal static string FavoriteFormText {
            get { return Get("FavoriteFormText"); }
        }

        internal static string files {
            get { return Get("files"); }
        }

        internal static string filesToolTip {
            get { return Get("filesToolTip"); }
        }

        internal static string Filter_Cat_Address {
            get { return Get("Filter_Cat_Address"); }
        }

        internal static string Filter_Cat_ContactGroup {
            get { return Get("Filter_Cat_ContactGroup"); }
        }

        internal static string folder_info {
            get { return Get("folder_info"); }
        }

        internal static string GeneralAppMessageTitle {
            get { return Get("GeneralAppMessageTitle"); }
        }

        internal static string GeneralExit {
            get { return Get("GeneralExit"); }
        }

        internal static string GeneralPrint {
            get { return Get("GeneralPrint"); }
        }

        internal static string GeneralRedo {
            get { return Get("GeneralRedo"); }
        }

        internal static string GeneralSave {
            get { return Get("GeneralSave"); }
        }

        internal static string GeneralShowingActionsOfFilter {
            get { return Get("GeneralShowingActionsOfFilter"); }
        }

        internal static string GeneralSync {
            get { return Get("GeneralSync"); }
        }

        internal static string GeneralToggleLock {
            get { return Get("GeneralToggleLock"); }
        }

        internal static string GeneralUndo {
            get { return Get("GeneralUndo"); }
        }

        internal static string globalHotkeyEnable {
            get { return Get("globalHotkeyEnable"); }
        }

        internal static string globalHotkeyText {
            get { return Get("globalHotkeyText"); }
        }

        internal static string HeaderActionMinutesLabel {
            get { return Get("HeaderActionMinutesLabel"); }
        }

        internal static string help_References {
            get { return Get("help_References"); }
        }

        internal static string IncubateDateFormLabel {
            get { return Get("IncubateDateFormLabel"); }
        }

        internal static string IncubateDateFormText {
            get { return Get("IncubateDateFormText"); }
        }

        internal static string information_log {
            get { return Get("information_log"); }
        }

        internal static string IntegrityCheckNoErrors {
            get { return Get("IntegrityCheckNoErrors"); }
        }

        internal static string IntegrityCheckResultCaption {
            get { return Get("IntegrityCheckResultCaption"); }
        }

        internal static string interfaceTooltip {
            get { return Get("interfaceTooltip"); }
        }

        internal static string language {
            get { return Get("language"); }
        }

        internal static string minimizeOnClose {
            get { return Get("minimizeOnClose"); }
        }

        internal static string NoActionInFilteredFolder {
            get { return Get("NoActionInFilteredFolder"); }
        }

        internal static string NoActionsInDatabase {
            get { return Get("NoActionsInDatabase"); }
        }

        internal static string not_supported_website_refence_type {
            get { return Get("not_supported_website_refence_type"); }
        }

        internal static string Notes {
            get { return Get("Notes"); }
        }

        internal static string NotesDetail {
            get { return Get("NotesDetail"); }
        }

        internal static string optionsShowLogDetailsTooltip {
            get { return Get("optionsShowLogDetailsTooltip"); }
        }

        internal static string PrintReportFilteredOnDate {
            get { return Get("PrintReportFilteredOnDate"); }
        }

        internal static string Priority {
            get { return Get("PRIORITY"); }
        }

        internal static string PriorityFormLabel {
            get { return Get("PriorityFormLabel"); }
        }

        internal static string PriorityFormText {
            get { return Get("PriorityFormText"); }
        }

        internal static string Project {
            get { return Get("Project"); }
        }

        internal static string ProjectFormLabel {
            get { return Get("ProjectFormLabel"); }
        }

        internal static string ProjectFormText {
            get { return Get("ProjectFormText"); }
        }

        internal static string ProjectWithoutId {
            get { return Get("ProjectWithoutId"); }
        }

        internal static string PropertyGridHelpID {
            get { return Get("PropertyGridHelpID"); }
        }

        internal static string ReferenceDataMissing {
            get { return Get("ReferenceDataMissing"); }
        }

        internal static string ReferenceHashkeyMismatch {
            get { return Get("ReferenceHashkeyMismatch"); }
        }

        internal static string ReferenceHashkeyWithoutData {
            get { return Get("ReferenceHashkeyWithoutData"); }
        }

        internal static string ReferenceManagerControl {
            get { return Get("ReferenceManagerControl"); }
        }

        internal static string ReviewAndUpdateCalendarEvents {
            get { return Get("ReviewAndUpdateCalendarEvents"); }
        }

        internal static string ReviewDeligatedItems {
            get { return Get("ReviewDeligatedItems"); }
        }

        internal static string ReviewSetCollect {
            get { return Get("ReviewSetCollect"); }
        }

        internal static string ReviewSetLook {
            get { return Get("ReviewSetLook"); }
        }

        internal static string ReviewSetReview {
            get { return Get("ReviewSetReview"); }
        }

        internal static string ReviewThoughts {
            get { return Get("ReviewThoughts"); }
        }

        internal static string ReviewTicklerFile {
            get { return Get("ReviewTicklerFile"); }
        }

        internal static string ReviewUpcomingScheduledEventsAndNext {
            get { return Get("ReviewUpcomingScheduledEventsAndNext"); }
        }

        internal static string scaling {
            get { return Get("scaling"); }
        }

        internal static string Section_Debugging {
            get { return Get("Section_Debugging"); }
        }

        internal static string Section_General {
            get { return Get("Section_General"); }
        }

        internal static string security {
            get { return Get("security"); }
        }

        internal static string securityTooltip {
            get { return Get("securityTooltip"); }
        }

        internal static string select_Do_Today_on_Unlock {
            get { return Get("select_Do_Today_on_Unlock"); }
        }

        internal static string settings_general_lockonidle {
            get { return Get("settings_general_lockonidle"); }
        }

        internal static string settings_general_saveonidle {
            get { return Get("settings_general_saveonidle"); }
        }

        internal static string settings_interface {
            get { return Get("settings_interface"); }
        }

        internal static string settings_synchronizer_encrypt {
            get { return Get("settings_synchronizer_encrypt"); }
        }

        internal static string settings_synchronizer_tooltip {
            get { return Get("settings_synchronizer_tooltip"); }
        }

        internal static string settings_updates {
            get { return Get("settings_updates"); }
        }

        internal static string settings_updates_tooltip {
            get { return Get("settings_updates_tooltip"); }
        }

        internal static string StandardDateFormLabel {
            get { return Get("StandardDateFormLabel"); }
        }

        internal static string StandardDateFormText {
            get { return Get("StandardDateFormText"); }
        }

        internal static string StartTimeFormLabel {
            get { return Get("StartTimeFormLabel"); }
        }

        internal static string StartTimeFormText {
            get { return Get("StartTimeFormText"); }
        }

        internal static string SummaryFormLabel {
            get { return Get("SummaryFormLabel"); }
        }

        internal static string SummaryFormText {
            get { return Get("SummaryFormText"); }
        }

        internal static string synchronize {
            get { return Get("synchronize"); }
        }

        internal static string TagFormLabel {
            get { return Get("TagFormLabel"); }
        }

        internal static string TagFormText {
            get { return Get("TagFormText"); }
        }

        internal static string test2 {
            get { return Get("test2"); }
        }

        internal static string Theme {
            get { return Get("Theme"); }
        }

        internal static string Title1 {
            get { return Get("Title1"); }
        }

        internal static string Title11 {
            get { return Get("Title11"); }
        }

        internal static string Title13 {
            get { return Get("Title13"); }
        }

        internal static string Title14 {
            get { return Get("Title14"); }
        }

        internal static string Title15 {
            get { return Get("Title15"); }
        }

        internal static string Title2 {
            get { return Get("Title2"); }
        }

        internal static string Title4 {
            get { return Get("Title4"); }
        }

        internal static string Title5 {
            get { return Get("Title5"); }
        }

        internal static string Title8 {
            get { return Get("Title8"); }
        }

        internal static string TitleFormLabel {
            get { return Get("TitleFormLabel"); }
        }

        internal static string TitleFormText {
            get { return Get("TitleFormText"); }
        }

        internal static string tooltip_browse_files {
            get { return Get("tooltip_browse_files"); }
        }

        internal static string tooltip_browse_files_help {
            get { return Get("tooltip_browse_files_help"); }
        }

        internal static string tooltip_open_file {
            get { return Get("tooltip_open_file"); }
        }

        internal static string tooltip_open_file_help {
            get { return Get("tooltip_open_file_help"); }
        }

        internal static string tooltip_remove_reference {
            get { return Get("tooltip_remove_reference"); }
        }

        internal static string tooltip_remove_reference_help {
            get { return Get("tooltip_remove_reference_help"); }
        }

        internal static string tooltip_save_file {
            get { return Get("tooltip_save_file"); }
        }

        internal static string tooltip_save_file_help {
            get { return Get("tooltip_save_file_help"); }
        }

        internal static string tooltip_toggle_link {
            get { return Get("tooltip_toggle_link"); }
        }

        internal static string tooltip_toggle_link_help {
            get { return Get("tooltip_toggle_link_help"); }
        }

        internal static string TooltipObvevanButtonDescription {
            get { return Get("TooltipObvevanButtonDescription"); }
        }

        internal static string TooltipObvevanButtonFooter {
            get { return Get("TooltipObvevanButtonFooter"); }
        }

        internal static string TooltipObvevanButtonTitle {
            get { return Get("TooltipObvevanButtonTitle"); }
        }

        internal static string TooltipRibbonLockDescription {
            get { return Get("TooltipRibbonLockDescription"); }
        }

        internal static string TooltipRibbonRedoDescription {
            get { return Get("TooltipRibbonRedoDescription"); }
        }

        internal static string TooltipRibbonSaveDescription {
            get { return Get("TooltipRibbonSaveDescription"); }
        }

        internal static string TooltipRibbonSyncDescription {
            get { return Get("TooltipRibbonSyncDescription"); }
        }

        internal static string TooltipRibbonUndoDescription {
            get { return Get("TooltipRibbonUndoDescription"); }
        }

        internal static string TrayIcon {
            get { return Get("TrayIcon"); }
        }

        internal static string UserAdd_Firstname {
            get { return Get("UserAdd_Firstname"); }
        }

        internal static string UserAdd_Firstname_Info {
            get { return Get("UserAdd_Firstname_Info"); }
        }

        internal static string UserAdd_Lastname {
            get { return Get("UserAdd_Lastname"); }
        }

        internal static string UserAdd_Lastname_Info {
            get { return Get("UserAdd_Lastname_Info"); }
        }

        internal static string UserAdd_Title {
            get { return Get("UserAdd_Title"); }
        }

        internal static string UserContactGroup {
            get { return Get("UserContactGroup"); }
        }

        internal static string UserContactGroupAdd_Title {
            get { return Get("UserContactGroupAdd_Title"); }
        }

        internal static string UserContactGroupName_Info {
            get { return Get("UserContactGroupName_Info"); }
        }

        internal static string UserControlHintDescription_Business {
            get { return Get("UserControlHintDescription_Business"); }
        }

        internal static string UserControlHintDescription_BusinessFax {
            get { return Get("UserControlHintDescription_BusinessFax"); }
        }

        internal static string UserControlHintDescription_Company {
            get { return Get("UserControlHintDescription_Company"); }
        }

        internal static string UserControlHintDescription_Favorite {
            get { return Get("UserControlHintDescription_Favorite"); }
        }

        internal static string UserControlHintDescription_Firstname {
            get { return Get("UserControlHintDescription_Firstname"); }
        }

        internal static string UserControlHintDescription_Image {
            get { return Get("UserControlHintDescription_Image"); }
        }

        internal static string UserControlHintDescription_LastContact {
            get { return Get("UserControlHintDescription_LastContact"); }
        }

        internal static string UserControlHintDescription_Lastname {
            get { return Get("UserControlHintDescription_Lastname"); }
        }

        internal static string UserControlHintDescription_Mail {
            get { return Get("UserControlHintDescription_Mail"); }
        }

        internal static string UserControlHintDescription_Mobile {
            get { return Get("UserControlHintDescription_Mobile"); }
        }

        internal static string UserControlHintDescription_Priority {
            get { return Get("UserControlHintDescription_Priority"); }
        }

        internal static string UserControlHintDescription_Private {
            get { return Get("UserControlHintDescription_Private"); }
        }

        internal static string UserControlHintDescription_PrivateFax {
            get { return Get("UserControlHintDescription_PrivateFax"); }
        }

        internal static string UserControlHintDescription_Tags {
            get { return Get("UserControlHintDescription_Tags"); }
        }

        internal static string UserControlHintKey_Business {
            get { return Get("UserControlHintKey_Business"); }
        }

        internal static string UserControlHintKey_BusinessFax {
            get { return Get("UserControlHintKey_BusinessFax"); }
        }

        internal static string UserControlHintKey_Company {
            get { return Get("UserControlHintKey_Company"); }
        }

        internal static string UserControlHintKey_Favorite {
            get { return Get("UserControlHintKey_Favorite"); }
        }

        internal static string UserControlHintKey_Firstname {
            get { return Get("UserControlHintKey_Firstname"); }
        }

        internal static string UserControlHintKey_Image {
            get { return Get("UserControlHintKey_Image"); }
        }

        internal static string UserControlHintKey_LastContact {
            get { return Get("UserControlHintKey_LastContact"); }
        }

        internal static string UserControlHintKey_Lastname {
            get { return Get("UserControlHintKey_Lastname"); }
        }

        internal static string UserControlHintKey_Mail {
            get { return Get("UserControlHintKey_Mail"); }
        }

        internal static string UserControlHintKey_Mobile {
            get { return Get("UserControlHintKey_Mobile"); }
        }

        internal static string UserControlHintKey_Priority {
            get { return Get("UserControlHintKey_Priority"); }
        }

        internal static string UserControlHintKey_Private {
            get { return Get("UserControlHintKey_Private"); }
        }

        internal static string UserControlHintKey_PrivateFax {
            get { return Get("UserControlHintKey_PrivateFax"); }
        }

        internal static string UserControlHintKey_Tags {
            get { return Get("UserControlHintKey_Tags"); }
        }

        internal static string UserDayPerContactGroup {
            get { return Get("UserDayPerContactGroup"); }
        }

        internal static string UserDayPerContactGroup_Info {
            get { return Get("UserDayPerContactGroup_Info"); }
        }

        internal static string WindowNoActionsToPrint {
            get { return Get("WindowNoActionsToPrint"); }
        }

        internal static string WindowUnlockLocked {
            get { return Get("WindowUnlockLocked"); }
        }
    }
}
