/*
 * Defines the screen identifiers as an enum whose members take implicit integer values in
 * declaration order, starting at zero.
 */
namespace Fabric.Services
{
    /// <summary>
    /// Screen identifiers; Unknown is first, so a default-valued Screen is Unknown.
    /// </summary>
    public enum Screen
    {
        Unknown,
        ApprovalSummary,
        ApprovalSignature,
        ApprovalDetail,
        Chooser,
        ClockedInList,
        ClockIn,
        ClockOut,
        CloudSettings,
        Collect,
        Collecting,
        CollectionDetail,
        CollectionList,
        CurrentPosition,
        EmployeeChooser,
        Example,
        ExampleList,
        Help,
        Home,
        Identify,
        Identifying,
        JobClock,
        LocationChooser,
        Move,
        PrivacyPolicy,
        Provision,
        Recollect,
        Schedule,
        SignIn,
        SiteHubNearby,
        TimeCard,
        TimeCardGuide,
        TimeClock,
        Welcome,
        /// <summary>
        /// From here on the members no longer follow alphabetical order, and inserting a new member
        /// anywhere but the end would renumber every member after it.
        /// </summary>
        ShiftDetails,
        DataCache,
        ParPicker,
        WhoAreYouPicker,
        PurchaseOrderPicker,
        SiteLocationPicker,
        RolePicker,
        ReportedByPicker,
        TeamListPicker,
        /// <summary>
        /// As the last member, this has the value 43, so a screen added after it leaves all
        /// existing values unchanged.
        /// </summary>
        CollectionDetailDialog
    }
}
