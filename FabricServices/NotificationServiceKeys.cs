/*
 * Collects the string keys and values used in notification payloads, grouped by notification kind
 * (command, analytics, navigation) plus chooser, crew and group fields.
 */
namespace Fabric.Services
{
    public static class NotificationServiceKeys
    {
        /// <summary>
        /// Each NotificationNameKey names a notification kind; the Data...Key constants name fields
        /// in its payload and the ...Value constants are values expected in those fields.
        /// </summary>
        public const string CommandNotificationNameKey = "command";
        public const string CommandDataViewModelIdKey = "viewModelId";
        public const string CommandDataActionKey = "action";

        public const string CommandDataActionSyncValue = "sync";
        public const string CommandDataActionSignInValue = "signIn";

        public const string AnalyticsNotificationNameKey = "analytics";
        public const string AnalyticsDataEventKey = "event";
        public const string AnalyticsDataPropertyKey = "property";
        public const string AnalyticsDataValueKey = "value";

        public const string NavigationNotificationNameKey = "navigation";
        /// <summary>
        /// Shares the string "viewModelId" with CommandDataViewModelIdKey, and
        /// NavigationDataActionKey shares "action", so both kinds use the same field names.
        /// </summary>
        public const string NavigationDataViewModelIdKey = "viewModelId";
        public const string NavigationDataActionKey = "action";
        public const string NavigationDataScreenKey = "screen";
        public const string NavigationDataExtrasKey = "extras";
        public const string NavigationDataActionPresentValue = "present";

        public const string ChooserLocationIdKey = "locationId";
        public const string ChooserLocationNameKey = "locationName";

        public const string CrewId = "crewId";
        public const string CrewName = "crewName";

        public const string GroupGuid = "groupId";
        public const string GroupName = "groupName";

        public const string GroupMember = "groupMember";
    }
}
