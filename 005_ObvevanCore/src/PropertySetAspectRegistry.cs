/*
 * Rebuilds 66 PostSharp Laos aspect instances from data stored in this assembly and binds each
 * one, at runtime, to the property setter it applies to. Everything happens once, in the static
 * constructor. A BinaryLaosSerializer returns an object array, and each element is cast to
 * OnPropertySetSubAspect and stored in a static field. The matching setter is found by reflection
 * and passed to RuntimeInitialize. The array index, the field pair, the declaring POCO type, the
 * setter name and the parameter type must all agree, so reordering or retyping a single property
 * means changing this file in step. On any failure the constructor logs the exception message to
 * an attached debugger and rethrows.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using Obvevan.Core.Handlers;
using PostSharp.Laos;

/// <summary>
/// Holds only static state, filled in by the static constructor. Each aspect field is followed by
/// the setter field it was initialized with, so the pair for element n sits side by side. The class
/// is sealed and declares no instance members.
/// </summary>
internal sealed class PropertySetAspectRegistry {

    /// <summary>
    /// Written only as the constructor's final statement, after all 66 bindings succeed. A read
    /// from outside first runs the static constructor, so it sees true, or gets a
    /// TypeInitializationException if that constructor failed. The exception is a read made on the
    /// same thread by code the constructor itself calls, which can still see false.
    /// </summary>
    internal static Boolean IsInitialized;
    /// <summary>
    /// The aspect fields are readonly, so only the static constructor can assign them. This field
    /// and the next hold element 0; elements 0 to 3 belong to Project.
    /// </summary>
    internal static readonly OnPropertySetSubAspect ProjectIdAspect;
    /// <summary>
    /// The setter fields hold the MethodBase of a property's set accessor, found by name and exact
    /// parameter type. Unlike the aspect fields they are not readonly.
    /// </summary>
    internal static MethodBase ProjectIdSetter;
    internal static readonly OnPropertySetSubAspect ProjectTitleAspect;
    internal static MethodBase ProjectTitleSetter;
    internal static readonly OnPropertySetSubAspect ProjectColorAspect;
    internal static MethodBase ProjectColorSetter;
    internal static readonly OnPropertySetSubAspect ProjectParentAspect;
    internal static MethodBase ProjectParentSetter;
    /// <summary>
    /// Despite its prefix, this pair is bound to Action.set_TemplateCreationId, not to
    /// ActionTemplate (element 4). It opens the Action run, which covers elements 4 to 20.
    /// </summary>
    internal static readonly OnPropertySetSubAspect ActionTemplateCreationIdAspect;
    internal static MethodBase ActionTemplateCreationIdSetter;
    internal static readonly OnPropertySetSubAspect ActionTitleAspect;
    internal static MethodBase ActionTitleSetter;
    internal static readonly OnPropertySetSubAspect ActionStateAspect;
    internal static MethodBase ActionStateSetter;
    internal static readonly OnPropertySetSubAspect ActionDoTodayAspect;
    internal static MethodBase ActionDoTodaySetter;
    internal static readonly OnPropertySetSubAspect ActionDoTodayWasSetAspect;
    internal static MethodBase ActionDoTodayWasSetSetter;
    internal static readonly OnPropertySetSubAspect ActionIsDeletedAspect;
    internal static MethodBase ActionIsDeletedSetter;
    internal static readonly OnPropertySetSubAspect ActionNotesAspect;
    internal static MethodBase ActionNotesSetter;
    internal static readonly OnPropertySetSubAspect ActionProjectAspect;
    internal static MethodBase ActionProjectSetter;
    internal static readonly OnPropertySetSubAspect ActionPriorityAspect;
    internal static MethodBase ActionPrioritySetter;
    internal static readonly OnPropertySetSubAspect ActionWaitingForAspect;
    internal static MethodBase ActionWaitingForSetter;
    internal static readonly OnPropertySetSubAspect ActionScheduledForAspect;
    internal static MethodBase ActionScheduledForSetter;
    internal static readonly OnPropertySetSubAspect ActionStartTimeAspect;
    internal static MethodBase ActionStartTimeSetter;
    internal static readonly OnPropertySetSubAspect ActionDurationAspect;
    internal static MethodBase ActionDurationSetter;
    internal static readonly OnPropertySetSubAspect ActionDoneAspect;
    internal static MethodBase ActionDoneSetter;
    internal static readonly OnPropertySetSubAspect ActionHasDueDateAspect;
    internal static MethodBase ActionHasDueDateSetter;
    internal static readonly OnPropertySetSubAspect ActionCustomSortIdAspect;
    internal static MethodBase ActionCustomSortIdSetter;
    /// <summary>
    /// Element 20, bound to Action.set_Template, which takes IActionTemplate. It is the last entry
    /// for Action; the ActionTemplate type's own setters start at element 47.
    /// </summary>
    internal static readonly OnPropertySetSubAspect ActionTemplateAspect;
    internal static MethodBase ActionTemplateSetter;
    /// <summary>
    /// Elements 21 to 35 belong to the User type, starting with its Id setter.
    /// </summary>
    internal static readonly OnPropertySetSubAspect UserIdAspect;
    internal static MethodBase UserIdSetter;
    internal static readonly OnPropertySetSubAspect UserFirstnameAspect;
    internal static MethodBase UserFirstnameSetter;
    internal static readonly OnPropertySetSubAspect UserLastnameAspect;
    internal static MethodBase UserLastnameSetter;
    internal static readonly OnPropertySetSubAspect UserPrivatePhoneAspect;
    internal static MethodBase UserPrivatePhoneSetter;
    internal static readonly OnPropertySetSubAspect UserPrivateFaxAspect;
    internal static MethodBase UserPrivateFaxSetter;
    internal static readonly OnPropertySetSubAspect UserBusinessPhoneAspect;
    internal static MethodBase UserBusinessPhoneSetter;
    internal static readonly OnPropertySetSubAspect UserBusinessFaxAspect;
    internal static MethodBase UserBusinessFaxSetter;
    internal static readonly OnPropertySetSubAspect UserMobilePhoneAspect;
    internal static MethodBase UserMobilePhoneSetter;
    internal static readonly OnPropertySetSubAspect UserCompanyAspect;
    internal static MethodBase UserCompanySetter;
    internal static readonly OnPropertySetSubAspect UserImageRawAspect;
    internal static MethodBase UserImageRawSetter;
    internal static readonly OnPropertySetSubAspect UserLastContactAspect;
    internal static MethodBase UserLastContactSetter;
    /// <summary>
    /// Element 32, bound to User.set_ContactGroup. The UserContactGroupId, Title and DaysPerContact
    /// pairs below belong to the separate UserContactGroup type instead.
    /// </summary>
    internal static readonly OnPropertySetSubAspect UserContactGroupAspect;
    internal static MethodBase UserContactGroupSetter;
    internal static readonly OnPropertySetSubAspect UserPriorityAspect;
    internal static MethodBase UserPrioritySetter;
    internal static readonly OnPropertySetSubAspect UserTypeAspect;
    internal static MethodBase UserTypeSetter;
    internal static readonly OnPropertySetSubAspect UserNotesAspect;
    internal static MethodBase UserNotesSetter;
    /// <summary>
    /// Elements 36 to 43 belong to the Reference type.
    /// </summary>
    internal static readonly OnPropertySetSubAspect ReferenceTypeAspect;
    internal static MethodBase ReferenceTypeSetter;
    internal static readonly OnPropertySetSubAspect ReferenceSourceAspect;
    internal static MethodBase ReferenceSourceSetter;
    internal static readonly OnPropertySetSubAspect ReferenceTitleAspect;
    internal static MethodBase ReferenceTitleSetter;
    internal static readonly OnPropertySetSubAspect ReferenceLocationAspect;
    internal static MethodBase ReferenceLocationSetter;
    internal static readonly OnPropertySetSubAspect ReferenceDateAspect;
    internal static MethodBase ReferenceDateSetter;
    internal static readonly OnPropertySetSubAspect ReferenceHashkeyAspect;
    internal static MethodBase ReferenceHashkeySetter;
    internal static readonly OnPropertySetSubAspect ReferenceSizeAspect;
    internal static MethodBase ReferenceSizeSetter;
    internal static readonly OnPropertySetSubAspect ReferenceDataKeyAspect;
    internal static MethodBase ReferenceDataKeySetter;
    /// <summary>
    /// Element 44, the only entry for InvertedTag. It binds set_Tag, which takes ITag.
    /// </summary>
    internal static readonly OnPropertySetSubAspect InvertedTagTagAspect;
    internal static MethodBase InvertedTagTagSetter;
    /// <summary>
    /// Elements 45 and 46 belong to Tag.
    /// </summary>
    internal static readonly OnPropertySetSubAspect TagTitleAspect;
    internal static MethodBase TagTitleSetter;
    internal static readonly OnPropertySetSubAspect TagColorAspect;
    internal static MethodBase TagColorSetter;
    /// <summary>
    /// Elements 47 to 62 belong to ActionTemplate. This run does not start with its Id, which is
    /// element 58.
    /// </summary>
    internal static readonly OnPropertySetSubAspect ActionTemplateStartDateAspect;
    internal static MethodBase ActionTemplateStartDateSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateEndDateAspect;
    internal static MethodBase ActionTemplateEndDateSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateHasEndDateAspect;
    internal static MethodBase ActionTemplateHasEndDateSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateCreatePeriodsInAdvanceAspect;
    internal static MethodBase ActionTemplateCreatePeriodsInAdvanceSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateCreateAsDoAsapAspect;
    internal static MethodBase ActionTemplateCreateAsDoAsapSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplatePeriodAspect;
    internal static MethodBase ActionTemplatePeriodSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateProjectAspect;
    internal static MethodBase ActionTemplateProjectSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplatePeriodTypeAspect;
    internal static MethodBase ActionTemplatePeriodTypeSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplatePeriodCreationTypeAspect;
    internal static MethodBase ActionTemplatePeriodCreationTypeSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplatePeriodCreationPointAspect;
    internal static MethodBase ActionTemplatePeriodCreationPointSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateTemplateTypeAspect;
    internal static MethodBase ActionTemplateTemplateTypeSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateIdAspect;
    internal static MethodBase ActionTemplateIdSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateDoTodayAspect;
    internal static MethodBase ActionTemplateDoTodaySetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateNotesAspect;
    internal static MethodBase ActionTemplateNotesSetter;
    internal static readonly OnPropertySetSubAspect ActionTemplatePriorityAspect;
    internal static MethodBase ActionTemplatePrioritySetter;
    internal static readonly OnPropertySetSubAspect ActionTemplateTitleAspect;
    internal static MethodBase ActionTemplateTitleSetter;
    /// <summary>
    /// Elements 63 to 65 belong to UserContactGroup, and element 65 is the last one the constructor
    /// reads.
    /// </summary>
    internal static readonly OnPropertySetSubAspect UserContactGroupIdAspect;
    internal static MethodBase UserContactGroupIdSetter;
    internal static readonly OnPropertySetSubAspect UserContactGroupTitleAspect;
    internal static MethodBase UserContactGroupTitleSetter;
    internal static readonly OnPropertySetSubAspect UserContactGroupDaysPerContactAspect;
    internal static MethodBase UserContactGroupDaysPerContactSetter;

	/// <summary>
	/// The runtime runs this once per application domain, before the first access to any static
	/// member of the class. Because each readonly aspect field is assigned here, every one of them
	/// is set if the constructor completes.
	/// </summary>
	static PropertySetAspectRegistry() {

		// The whole binding sequence sits in one try. An exception from any step, whether reading,
		// casting, reflection or RuntimeInitialize, skips the IsInitialized assignment and goes to
		// the handler, which logs and rethrows.
		try {

			// Get the serialized aspects
            LaosSerializer serializer = new PostSharp.Laos.Serializers.BinaryLaosSerializer();
            // The second argument is fetched from StringTable and tells the serializer what to
            // read from this assembly. The returned array is used purely by position: element n
            // must be the aspect meant for the nth setter below. A shorter array throws
            // IndexOutOfRangeException, and extra elements past index 65 are ignored.
            object[] serializedAspects = serializer.Deserialize(typeof(PropertySetAspectRegistry).Assembly, StringTable.Lookup(-629293134));

            // Every entry repeats three steps: cast element n, look up the setter, then call
            // RuntimeInitialize with it. An element of another type throws InvalidCastException. A
            // null element passes the cast but makes the interface call throw
            // NullReferenceException.
            ProjectIdAspect = (OnPropertySetSubAspect) serializedAspects[0];
			// The C# compiler names a property's set accessor set_ followed by the property name.
			// GetMethod(string, Type[]) matches only a public method whose parameter list is
			// exactly the given types, and otherwise returns null. Renaming the property or
			// changing its type therefore breaks this lookup silently.
			ProjectIdSetter = typeof(Obvevan.Core.Poco.Project).GetMethod("set_Id",new Type[] { 
            typeof(Guid)});
			((ILaosMethodLevelAspect) ProjectIdAspect).RuntimeInitialize(ProjectIdSetter);
            // Element 1 is bound to Project.set_Title(String). The pattern is the same for every
            // element: the index comes from the array, the setter from reflection.
            ProjectTitleAspect = (OnPropertySetSubAspect) serializedAspects[1];
			ProjectTitleSetter = typeof(Obvevan.Core.Poco.Project).GetMethod("set_Title",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ProjectTitleAspect).RuntimeInitialize(ProjectTitleSetter);
            ProjectColorAspect = (OnPropertySetSubAspect) serializedAspects[2];
			ProjectColorSetter = typeof(Obvevan.Core.Poco.Project).GetMethod("set_Color",new Type[] { 
            typeof(Obvevan.Addins.Sdk.RgbColor)});
			((ILaosMethodLevelAspect) ProjectColorAspect).RuntimeInitialize(ProjectColorSetter);
            ProjectParentAspect = (OnPropertySetSubAspect) serializedAspects[3];
			// The parameter type is the interface IProject. The lookup needs the setter to be
			// declared with exactly that type, so a setter taking a concrete project class would
			// not be found.
			ProjectParentSetter = typeof(Obvevan.Core.Poco.Project).GetMethod("set_Parent",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IProject)});
			((ILaosMethodLevelAspect) ProjectParentAspect).RuntimeInitialize(ProjectParentSetter);
            // Element 4: the declaring type here is Action, not ActionTemplate, even though the
            // field name starts with ActionTemplate.
            ActionTemplateCreationIdAspect = (OnPropertySetSubAspect) serializedAspects[4];
			ActionTemplateCreationIdSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_TemplateCreationId",new Type[] { 
            typeof(Int32)});
			((ILaosMethodLevelAspect) ActionTemplateCreationIdAspect).RuntimeInitialize(ActionTemplateCreationIdSetter);
            ActionTitleAspect = (OnPropertySetSubAspect) serializedAspects[5];
			ActionTitleSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Title",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ActionTitleAspect).RuntimeInitialize(ActionTitleSetter);
            // The State setter takes the ActionStateType enum. That exact enum type must be listed
            // for GetMethod to match.
            ActionStateAspect = (OnPropertySetSubAspect) serializedAspects[6];
			ActionStateSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_State",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ActionStateType)});
			((ILaosMethodLevelAspect) ActionStateAspect).RuntimeInitialize(ActionStateSetter);
            ActionDoTodayAspect = (OnPropertySetSubAspect) serializedAspects[7];
			ActionDoTodaySetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_DoToday",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionDoTodayAspect).RuntimeInitialize(ActionDoTodaySetter);
            ActionDoTodayWasSetAspect = (OnPropertySetSubAspect) serializedAspects[8];
			ActionDoTodayWasSetSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_DoTodayWasSet",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionDoTodayWasSetAspect).RuntimeInitialize(ActionDoTodayWasSetSetter);
            ActionIsDeletedAspect = (OnPropertySetSubAspect) serializedAspects[9];
			ActionIsDeletedSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_IsDeleted",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionIsDeletedAspect).RuntimeInitialize(ActionIsDeletedSetter);
            ActionNotesAspect = (OnPropertySetSubAspect) serializedAspects[10];
			ActionNotesSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Notes",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ActionNotesAspect).RuntimeInitialize(ActionNotesSetter);
            ActionProjectAspect = (OnPropertySetSubAspect) serializedAspects[11];
			ActionProjectSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Project",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IProject)});
			((ILaosMethodLevelAspect) ActionProjectAspect).RuntimeInitialize(ActionProjectSetter);
            ActionPriorityAspect = (OnPropertySetSubAspect) serializedAspects[12];
			ActionPrioritySetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Priority",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ActionPriorityType)});
			((ILaosMethodLevelAspect) ActionPriorityAspect).RuntimeInitialize(ActionPrioritySetter);
            ActionWaitingForAspect = (OnPropertySetSubAspect) serializedAspects[13];
			ActionWaitingForSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_WaitingFor",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IContact)});
			((ILaosMethodLevelAspect) ActionWaitingForAspect).RuntimeInitialize(ActionWaitingForSetter);
            ActionScheduledForAspect = (OnPropertySetSubAspect) serializedAspects[14];
			// The Type array names Nullable<DateTime>. Listing typeof(DateTime) instead would not
			// match a setter declared as DateTime?, and GetMethod would return null.
			ActionScheduledForSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_ScheduledFor",new Type[] { 
            typeof(System.Nullable<System.DateTime>)});
			((ILaosMethodLevelAspect) ActionScheduledForAspect).RuntimeInitialize(ActionScheduledForSetter);
            ActionStartTimeAspect = (OnPropertySetSubAspect) serializedAspects[15];
			// StartTime is declared with a nullable TimeSpan, so the lookup uses
			// Nullable<TimeSpan>.
			ActionStartTimeSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_StartTime",new Type[] { 
            typeof(System.Nullable<System.TimeSpan>)});
			((ILaosMethodLevelAspect) ActionStartTimeAspect).RuntimeInitialize(ActionStartTimeSetter);
            ActionDurationAspect = (OnPropertySetSubAspect) serializedAspects[16];
			// Duration takes a nullable Int32, while CustomSortId at element 19 takes plain Int32.
			// Each lookup has to follow its own property's declared type.
			ActionDurationSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Duration",new Type[] { 
            typeof(System.Nullable<Int32>)});
			((ILaosMethodLevelAspect) ActionDurationAspect).RuntimeInitialize(ActionDurationSetter);
            // Worked example: element 17 is cast, stored as ActionDoneAspect, and bound to
            // Action.set_Done(Boolean).
            ActionDoneAspect = (OnPropertySetSubAspect) serializedAspects[17];
			ActionDoneSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Done",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionDoneAspect).RuntimeInitialize(ActionDoneSetter);
            ActionHasDueDateAspect = (OnPropertySetSubAspect) serializedAspects[18];
			ActionHasDueDateSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_HasDueDate",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionHasDueDateAspect).RuntimeInitialize(ActionHasDueDateSetter);
            ActionCustomSortIdAspect = (OnPropertySetSubAspect) serializedAspects[19];
			ActionCustomSortIdSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_CustomSortId",new Type[] { 
            typeof(Int32)});
			((ILaosMethodLevelAspect) ActionCustomSortIdAspect).RuntimeInitialize(ActionCustomSortIdSetter);
            // Element 20 finishes the Action run: 17 entries, indices 4 through 20.
            ActionTemplateAspect = (OnPropertySetSubAspect) serializedAspects[20];
			ActionTemplateSetter = typeof(Obvevan.Core.Poco.Action).GetMethod("set_Template",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IActionTemplate)});
			((ILaosMethodLevelAspect) ActionTemplateAspect).RuntimeInitialize(ActionTemplateSetter);
            // User's Id setter takes Nullable<Guid>, whereas Project's Id at element 0 takes plain
            // Guid. The same set_Id name resolves differently per declaring type.
            UserIdAspect = (OnPropertySetSubAspect) serializedAspects[21];
			UserIdSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Id",new Type[] { 
            typeof(System.Nullable<System.Guid>)});
			((ILaosMethodLevelAspect) UserIdAspect).RuntimeInitialize(UserIdSetter);
            UserFirstnameAspect = (OnPropertySetSubAspect) serializedAspects[22];
			UserFirstnameSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Firstname",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserFirstnameAspect).RuntimeInitialize(UserFirstnameSetter);
            // Each User string field, such as Lastname here, is matched with typeof(String).
            UserLastnameAspect = (OnPropertySetSubAspect) serializedAspects[23];
			UserLastnameSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Lastname",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserLastnameAspect).RuntimeInitialize(UserLastnameSetter);
            UserPrivatePhoneAspect = (OnPropertySetSubAspect) serializedAspects[24];
			UserPrivatePhoneSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_PrivatePhone",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserPrivatePhoneAspect).RuntimeInitialize(UserPrivatePhoneSetter);
            UserPrivateFaxAspect = (OnPropertySetSubAspect) serializedAspects[25];
			UserPrivateFaxSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_PrivateFax",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserPrivateFaxAspect).RuntimeInitialize(UserPrivateFaxSetter);
            UserBusinessPhoneAspect = (OnPropertySetSubAspect) serializedAspects[26];
			UserBusinessPhoneSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_BusinessPhone",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserBusinessPhoneAspect).RuntimeInitialize(UserBusinessPhoneSetter);
            UserBusinessFaxAspect = (OnPropertySetSubAspect) serializedAspects[27];
			UserBusinessFaxSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_BusinessFax",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserBusinessFaxAspect).RuntimeInitialize(UserBusinessFaxSetter);
            UserMobilePhoneAspect = (OnPropertySetSubAspect) serializedAspects[28];
			UserMobilePhoneSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_MobilePhone",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserMobilePhoneAspect).RuntimeInitialize(UserMobilePhoneSetter);
            UserCompanyAspect = (OnPropertySetSubAspect) serializedAspects[29];
			UserCompanySetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Company",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserCompanyAspect).RuntimeInitialize(UserCompanySetter);
            // ImageRaw takes an IReference interface, not a byte array, so the lookup lists
            // IReference.
            UserImageRawAspect = (OnPropertySetSubAspect) serializedAspects[30];
			UserImageRawSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_ImageRaw",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IReference)});
			((ILaosMethodLevelAspect) UserImageRawAspect).RuntimeInitialize(UserImageRawSetter);
            UserLastContactAspect = (OnPropertySetSubAspect) serializedAspects[31];
			// LastContact takes a plain DateTime here, unlike the nullable dates used by
			// Action.ScheduledFor and ActionTemplate.EndDate.
			UserLastContactSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_LastContact",new Type[] { 
            typeof(System.DateTime)});
			((ILaosMethodLevelAspect) UserLastContactAspect).RuntimeInitialize(UserLastContactSetter);
            // Element 32 binds User.set_ContactGroup(IContactGroup). It is distinct from the
            // UserContactGroup setters bound at elements 63 to 65.
            UserContactGroupAspect = (OnPropertySetSubAspect) serializedAspects[32];
			UserContactGroupSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_ContactGroup",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IContactGroup)});
			((ILaosMethodLevelAspect) UserContactGroupAspect).RuntimeInitialize(UserContactGroupSetter);
            UserPriorityAspect = (OnPropertySetSubAspect) serializedAspects[33];
			UserPrioritySetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Priority",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ActionPriorityType)});
			((ILaosMethodLevelAspect) UserPriorityAspect).RuntimeInitialize(UserPrioritySetter);
            // User.Type takes the UserType enum; Reference.Type at element 36 takes ReferenceType.
            // Both setters are named set_Type but are looked up on different types.
            UserTypeAspect = (OnPropertySetSubAspect) serializedAspects[34];
			UserTypeSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Type",new Type[] { 
            typeof(Obvevan.Addins.Sdk.UserType)});
			((ILaosMethodLevelAspect) UserTypeAspect).RuntimeInitialize(UserTypeSetter);
            UserNotesAspect = (OnPropertySetSubAspect) serializedAspects[35];
			UserNotesSetter = typeof(Obvevan.Core.Poco.User).GetMethod("set_Notes",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserNotesAspect).RuntimeInitialize(UserNotesSetter);
            // The Reference run starts at element 36 and covers eight setters, ending with DataKey
            // at 43.
            ReferenceTypeAspect = (OnPropertySetSubAspect) serializedAspects[36];
			ReferenceTypeSetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Type",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ReferenceType)});
			((ILaosMethodLevelAspect) ReferenceTypeAspect).RuntimeInitialize(ReferenceTypeSetter);
            ReferenceSourceAspect = (OnPropertySetSubAspect) serializedAspects[37];
			ReferenceSourceSetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Source",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ReferenceSource)});
			((ILaosMethodLevelAspect) ReferenceSourceAspect).RuntimeInitialize(ReferenceSourceSetter);
            ReferenceTitleAspect = (OnPropertySetSubAspect) serializedAspects[38];
			ReferenceTitleSetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Title",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ReferenceTitleAspect).RuntimeInitialize(ReferenceTitleSetter);
            ReferenceLocationAspect = (OnPropertySetSubAspect) serializedAspects[39];
			ReferenceLocationSetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Location",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ReferenceLocationAspect).RuntimeInitialize(ReferenceLocationSetter);
            ReferenceDateAspect = (OnPropertySetSubAspect) serializedAspects[40];
			ReferenceDateSetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Date",new Type[] { 
            typeof(System.DateTime)});
			((ILaosMethodLevelAspect) ReferenceDateAspect).RuntimeInitialize(ReferenceDateSetter);
            ReferenceHashkeyAspect = (OnPropertySetSubAspect) serializedAspects[41];
			ReferenceHashkeySetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Hashkey",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ReferenceHashkeyAspect).RuntimeInitialize(ReferenceHashkeySetter);
            ReferenceSizeAspect = (OnPropertySetSubAspect) serializedAspects[42];
			ReferenceSizeSetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_Size",new Type[] { 
            typeof(Int32)});
			((ILaosMethodLevelAspect) ReferenceSizeAspect).RuntimeInitialize(ReferenceSizeSetter);
            ReferenceDataKeyAspect = (OnPropertySetSubAspect) serializedAspects[43];
			// DataKey is looked up with Nullable<Guid>, matching its declared type.
			ReferenceDataKeySetter = typeof(Obvevan.Core.Poco.Reference).GetMethod("set_DataKey",new Type[] { 
            typeof(System.Nullable<System.Guid>)});
			((ILaosMethodLevelAspect) ReferenceDataKeyAspect).RuntimeInitialize(ReferenceDataKeySetter);
            // Element 44 is the single InvertedTag binding.
            InvertedTagTagAspect = (OnPropertySetSubAspect) serializedAspects[44];
			InvertedTagTagSetter = typeof(Obvevan.Core.Poco.InvertedTag).GetMethod("set_Tag",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ITag)});
			((ILaosMethodLevelAspect) InvertedTagTagAspect).RuntimeInitialize(InvertedTagTagSetter);
            // Tag's Title and Color (elements 45 and 46) use the same parameter types as Project's
            // Title and Color at elements 1 and 2, but are looked up on Tag.
            TagTitleAspect = (OnPropertySetSubAspect) serializedAspects[45];
			TagTitleSetter = typeof(Obvevan.Core.Poco.Tag).GetMethod("set_Title",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) TagTitleAspect).RuntimeInitialize(TagTitleSetter);
            TagColorAspect = (OnPropertySetSubAspect) serializedAspects[46];
			TagColorSetter = typeof(Obvevan.Core.Poco.Tag).GetMethod("set_Color",new Type[] { 
            typeof(Obvevan.Addins.Sdk.RgbColor)});
			((ILaosMethodLevelAspect) TagColorAspect).RuntimeInitialize(TagColorSetter);
            // The ActionTemplate run starts at element 47. StartDate takes plain DateTime, while
            // EndDate at element 48 takes Nullable<DateTime>.
            ActionTemplateStartDateAspect = (OnPropertySetSubAspect) serializedAspects[47];
			ActionTemplateStartDateSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_StartDate",new Type[] { 
            typeof(System.DateTime)});
			((ILaosMethodLevelAspect) ActionTemplateStartDateAspect).RuntimeInitialize(ActionTemplateStartDateSetter);
            ActionTemplateEndDateAspect = (OnPropertySetSubAspect) serializedAspects[48];
			ActionTemplateEndDateSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_EndDate",new Type[] { 
            typeof(System.Nullable<System.DateTime>)});
			((ILaosMethodLevelAspect) ActionTemplateEndDateAspect).RuntimeInitialize(ActionTemplateEndDateSetter);
            ActionTemplateHasEndDateAspect = (OnPropertySetSubAspect) serializedAspects[49];
			ActionTemplateHasEndDateSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_HasEndDate",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionTemplateHasEndDateAspect).RuntimeInitialize(ActionTemplateHasEndDateSetter);
            // CreatePeriodsInAdvance, Period and PeriodCreationPoint (elements 50, 52 and 56) are
            // all matched as Int32.
            ActionTemplateCreatePeriodsInAdvanceAspect = (OnPropertySetSubAspect) serializedAspects[50];
			ActionTemplateCreatePeriodsInAdvanceSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_CreatePeriodsInAdvance",new Type[] { 
            typeof(Int32)});
			((ILaosMethodLevelAspect) ActionTemplateCreatePeriodsInAdvanceAspect).RuntimeInitialize(ActionTemplateCreatePeriodsInAdvanceSetter);
            ActionTemplateCreateAsDoAsapAspect = (OnPropertySetSubAspect) serializedAspects[51];
			ActionTemplateCreateAsDoAsapSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_CreateAsDoAsap",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionTemplateCreateAsDoAsapAspect).RuntimeInitialize(ActionTemplateCreateAsDoAsapSetter);
            ActionTemplatePeriodAspect = (OnPropertySetSubAspect) serializedAspects[52];
			ActionTemplatePeriodSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_Period",new Type[] { 
            typeof(Int32)});
			((ILaosMethodLevelAspect) ActionTemplatePeriodAspect).RuntimeInitialize(ActionTemplatePeriodSetter);
            // ActionTemplate.set_Project takes IProject, like Action.set_Project at element 11,
            // but is looked up on ActionTemplate.
            ActionTemplateProjectAspect = (OnPropertySetSubAspect) serializedAspects[53];
			ActionTemplateProjectSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_Project",new Type[] { 
            typeof(Obvevan.Addins.Sdk.IProject)});
			((ILaosMethodLevelAspect) ActionTemplateProjectAspect).RuntimeInitialize(ActionTemplateProjectSetter);
            ActionTemplatePeriodTypeAspect = (OnPropertySetSubAspect) serializedAspects[54];
			ActionTemplatePeriodTypeSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_PeriodType",new Type[] { 
            typeof(Obvevan.Addins.Sdk.TemplatePeriodType)});
			((ILaosMethodLevelAspect) ActionTemplatePeriodTypeAspect).RuntimeInitialize(ActionTemplatePeriodTypeSetter);
            ActionTemplatePeriodCreationTypeAspect = (OnPropertySetSubAspect) serializedAspects[55];
			ActionTemplatePeriodCreationTypeSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_PeriodCreationType",new Type[] { 
            typeof(Obvevan.Addins.Sdk.TemplatePeriodCreationType)});
			((ILaosMethodLevelAspect) ActionTemplatePeriodCreationTypeAspect).RuntimeInitialize(ActionTemplatePeriodCreationTypeSetter);
            ActionTemplatePeriodCreationPointAspect = (OnPropertySetSubAspect) serializedAspects[56];
			ActionTemplatePeriodCreationPointSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_PeriodCreationPoint",new Type[] { 
            typeof(Int32)});
			((ILaosMethodLevelAspect) ActionTemplatePeriodCreationPointAspect).RuntimeInitialize(ActionTemplatePeriodCreationPointSetter);
            ActionTemplateTemplateTypeAspect = (OnPropertySetSubAspect) serializedAspects[57];
			ActionTemplateTemplateTypeSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_TemplateType",new Type[] { 
            typeof(Obvevan.Addins.Sdk.TemplateType)});
			((ILaosMethodLevelAspect) ActionTemplateTemplateTypeAspect).RuntimeInitialize(ActionTemplateTemplateTypeSetter);
            // ActionTemplate's Id sits at element 58, in the middle of its run, and takes
            // Nullable<Guid>.
            ActionTemplateIdAspect = (OnPropertySetSubAspect) serializedAspects[58];
			ActionTemplateIdSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_Id",new Type[] { 
            typeof(System.Nullable<System.Guid>)});
			((ILaosMethodLevelAspect) ActionTemplateIdAspect).RuntimeInitialize(ActionTemplateIdSetter);
            ActionTemplateDoTodayAspect = (OnPropertySetSubAspect) serializedAspects[59];
			ActionTemplateDoTodaySetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_DoToday",new Type[] { 
            typeof(Boolean)});
			((ILaosMethodLevelAspect) ActionTemplateDoTodayAspect).RuntimeInitialize(ActionTemplateDoTodaySetter);
            ActionTemplateNotesAspect = (OnPropertySetSubAspect) serializedAspects[60];
			ActionTemplateNotesSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_Notes",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ActionTemplateNotesAspect).RuntimeInitialize(ActionTemplateNotesSetter);
            ActionTemplatePriorityAspect = (OnPropertySetSubAspect) serializedAspects[61];
			ActionTemplatePrioritySetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_Priority",new Type[] { 
            typeof(Obvevan.Addins.Sdk.ActionPriorityType)});
			((ILaosMethodLevelAspect) ActionTemplatePriorityAspect).RuntimeInitialize(ActionTemplatePrioritySetter);
            // Element 62 closes the ActionTemplate run of 16 entries.
            ActionTemplateTitleAspect = (OnPropertySetSubAspect) serializedAspects[62];
			ActionTemplateTitleSetter = typeof(Obvevan.Core.Poco.ActionTemplate).GetMethod("set_Title",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) ActionTemplateTitleAspect).RuntimeInitialize(ActionTemplateTitleSetter);
            // The UserContactGroup run starts at element 63. Its Id takes plain Guid, unlike the
            // nullable Guid Ids of User and ActionTemplate.
            UserContactGroupIdAspect = (OnPropertySetSubAspect) serializedAspects[63];
			UserContactGroupIdSetter = typeof(Obvevan.Core.Poco.UserContactGroup).GetMethod("set_Id",new Type[] { 
            typeof(Guid)});
			((ILaosMethodLevelAspect) UserContactGroupIdAspect).RuntimeInitialize(UserContactGroupIdSetter);
            UserContactGroupTitleAspect = (OnPropertySetSubAspect) serializedAspects[64];
			UserContactGroupTitleSetter = typeof(Obvevan.Core.Poco.UserContactGroup).GetMethod("set_Title",new Type[] { 
            typeof(String)});
			((ILaosMethodLevelAspect) UserContactGroupTitleAspect).RuntimeInitialize(UserContactGroupTitleSetter);
            // Element 65 is the highest index read, so the deserialized array needs at least 66
            // elements. DaysPerContact is matched as Double.
            UserContactGroupDaysPerContactAspect = (OnPropertySetSubAspect) serializedAspects[65];
			UserContactGroupDaysPerContactSetter = typeof(Obvevan.Core.Poco.UserContactGroup).GetMethod("set_DaysPerContact",new Type[] { 
            typeof(Double)});
			((ILaosMethodLevelAspect) UserContactGroupDaysPerContactAspect).RuntimeInitialize(UserContactGroupDaysPerContactSetter);


			// Set only after all 66 aspects are bound, so a true value means every aspect and
			// setter field was filled in.
			IsInitialized = true;
		}
		catch(Exception exception) {
			// Logs at level 30. The category comes from StringTable, and the message is only the
			// exception's Message, with no stack trace or inner exception. The log reaches only an
			// attached debugger.
			Debugger.Log(30, StringTable.Lookup(-629293060), exception.Message);
			// A bare throw keeps the original stack trace. The runtime then wraps the exception in
			// a TypeInitializationException, and later accesses to any static member of this class
			// throw again without rerunning the constructor.
			throw;
		}
	}

}
