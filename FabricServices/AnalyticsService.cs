/*
 * Sends analytics events to the notification service. Each public method picks or passes a Value,
 * names a Feature and a Property, and hands all three to Track. Track writes a debug log line and
 * then calls Notify on the "analytics" channel. The dictionary it sends holds the StringValueOf
 * strings of the three enums under the keys event, property and value. The three nested enums hold
 * the screens, controls and outcomes, and each member carries a Description attribute. The only
 * shared state is the notification service given at construction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Fabric.Extensions;
using Splat;

namespace Fabric.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        /// <summary>
        /// Controls or items on a screen that an event refers to. Show always uses Screen, and
        /// every other method takes the member from the caller. Members get implicit integer values
        /// in declaration order, so inserting one changes the numbers of all members that follow.
        /// </summary>
        public enum Property
        {
            [Description("Approve Button")]
            ApproveButton,
            [Description("Assign Button")]
            AssignButton,
            [Description("Assignment")]
            Assignment,
            [Description("Clock In Button")]
            ClockInButton,
            [Description("Collect Button")]
            CollectButton,
            [Description("Collection")]
            Collection,
            [Description("Collection Item")]
            CollectionItem,
            [Description("Details Button")]
            DetailsButton,
            [Description("Employee Selector")]
            EmployeeSelector,
            [Description("Expand Button")]
            ExpandButton,
            [Description("Expand Record Button")]
            ExpandRecordButton,
            [Description("Go Button")]
            GoButton,
            [Description("Hospital Item")]
            HospitalItem,
            [Description("Hospitals Button")]
            HospitalsButton,
            [Description("Identify Button")]
            IdentifyButton,
            [Description("Identification")]
            Identification,
            [Description("Move")]
            Move,
            [Description("Others Clocked In Button")]
            OthersClockedInButton,
            [Description("Override Button")]
            OverrideButton,
            [Description("Position Button")]
            PositionButton,
            [Description("Pay Period Selector")]
            PayPeriodSelector,
            [Description("Recollection")]
            Recollection,
            [Description("Restaurant Item")]
            RestaurantItem,
            [Description("Restaurants Button")]
            RestaurantsButton,
            [Description("Screen")]
            Screen,
            [Description("Stop Button")]
            StopButton,
            [Description("Sync Button")]
            SyncButton,
            [Description("Unapprove Button")]
            UnapproveButton,
            [Description("Update Button")]
            UpdateButton,
            [Description("Week Selector")]
            WeekSelector,
            [Description("Submit Button")]
            SubmitButton,
            [Description("Reload Button")]
            ReloadButton,
            [Description("Shift Details Button")]
            ShiftDetailsButton
        }

        /// <summary>
        /// Screens and cards an event belongs to. Track sends the feature under the key event, not
        /// feature.
        /// </summary>
        public enum Feature
        {
            [Description("Approval Summary Screen")]
            ApprovalSummary,
            [Description("Approval Detail Screen")]
            ApprovalDetail,
            [Description("Approval Signature Screen")]
            ApprovalSignature,
            [Description("Cloud Settings Screen")]
            CloudSettings,
            [Description("Collect Screen")]
            Collect,
            [Description("Collection Detail Screen")]
            CollectionDetail,
            [Description("Collection List Screen")]
            CollectionList,
            [Description("Identify Screen")]
            Identify,
            [Description("Move Screen")]
            Move,
            [Description("Recollect Screen")]
            Recollect,
            [Description("Schedule Screen")]
            Schedule,
            [Description("Sign In Screen")]
            SignIn,
            [Description("SiteHub Nearby Card")]
            SiteHubNearby,
            [Description("Time Card Screen")]
            TimeCard,
            [Description("Time Clock Screen")]
            TimeClock,
			[Description("Shift Details Screen")]
			ShiftDetails,
		}

        /// <summary>
        /// Outcomes of an event. The first six back the fixed helper methods. The rest, such as the
        /// time buckets LessThanFiveSeconds to GreaterThanThirtySeconds, can only be sent through
        /// Custom.
        /// </summary>
        public enum Value
        {
            [Description("Complete")]
            Complete,
            [Description("Failure")]
            Failure,
            [Description("Select")]
            Select,
            [Description("Shown")]
            Shown,
            [Description("Success")]
            Success,
            [Description("Tap")]
            Tap,
            [Description("Current To Previous")]
            CurrentToPrevious,
            [Description("Cancel")]
            Cancel,
            [Description("Clock Out")]
            ClockOut,
            [Description("Clock Out Offline")]
            ClockOutOffline,
            [Description("Eight Weeks")]
            EightWeeks,
            [Description("Four Weeks")]
            FourWeeks,
            [Description("Multiple From Own")]
            MultipleFromOwn,
            [Description("Two Weeks")]
            TwoWeeks,
            [Description("Less Than Five Seconds")]
            LessThanFiveSeconds,
            [Description("Five To Thirty Seconds")]
            FiveToThirtySeconds,
            [Description("Greater Than Thirty Seconds")]
            GreaterThanThirtySeconds,
            [Description("Details Not Tapped")]
            DetailsNotTapped,
            [Description("Greater Than One")]
            GreaterThanOne,
            [Description("Clock In Offline")]
            ClockInOffline,
            [Description("Show Offline")]
            ShowOffline
        }

        /// <summary>
        /// Set once in the constructor and used by every Track call. The constructor does not check
        /// it for null, so a null service fails only when the first event is tracked.
        /// </summary>
        private readonly INotificationService _notificationService;
        
        public AnalyticsService(INotificationService notificationService)
        {
            _notificationService = notificationService;
        }

        private void Track(Feature feature, Property property, Value value)
        {
            // The log line uses the enum member names, not their descriptions, for example
            // ANSR:Track:TimeClock/ClockInButton/Tap.
            LogHost.Default.Debug($"ANSR:Track:{feature}/{property}/{value}");
            // The payload goes out as string pairs. For Tap(Feature.TimeClock,
            // Property.ClockInButton) it carries event, property and value entries built from
            // TimeClock, ClockInButton and Tap through StringValueOf.
            _notificationService.Notify("analytics",
                new Dictionary<string, string> {
                    { "event", feature.StringValueOf() },
                    { "property", property.StringValueOf() },
                    { "value", value.StringValueOf() }
                });
        }

        /// <summary>
        /// Screen views are recorded with the fixed pair Property.Screen and Value.Shown, so a
        /// caller only names the feature.
        /// </summary>
        public void Show(Feature feature) => Track(feature, Property.Screen, Value.Shown);
        public void Tap(Feature feature, Property property) => Track(feature, property, Value.Tap);
        public void Select(Feature feature, Property property) => Track(feature, property, Value.Select);
        public void Success(Feature feature, Property property) => Track(feature, property, Value.Success);
        public void Failure(Feature feature, Property property) => Track(feature, property, Value.Failure);
        public void Complete(Feature feature, Property property) => Track(feature, property, Value.Complete);
        /// <summary>
        /// Custom passes any Value through unchanged, and it is the only way to send values such as
        /// ClockOutOffline or TwoWeeks.
        /// </summary>
        public void Custom(Feature feature, Property property, Value value) => Track(feature, property, value);
    }
}
