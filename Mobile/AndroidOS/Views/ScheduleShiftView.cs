/*
 * Inflates one shift row of a schedule and fills it from a ScheduleDaySubItemModel. Update copies
 * the shift's location and cost-code fields into properties, sets the texts, the alternating
 * background and the button visibility, and wires both buttons. The click handlers read those
 * stored properties later, so a tap reports the shift the row last displayed, which matters when
 * rows are reused. The callbacks are public fields set by the owner, and a tap with no callback
 * set does nothing.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Fabric.ViewModels;
using System;
using Mobile.AndroidOS.Utils;
using Android.Support.V4.View;
using Android.Support.V7.Widget;

namespace Mobile.AndroidOS.Views
{
    public class ScheduleShiftView : ViewHost
    {
        public TextView Location { get; }
        public TextView Time { get; }
        public LinearLayout Background { get; }
        public TextView CostCode { get; }
        public AppCompatButton ClockInButton { get; }
        public AppCompatButton ShiftDetailsButton { get; }
        public override View View { get; }

        public IClockInCallback ClockInCallback;
        public IShiftDetailsCallback ShiftDetailsCallback;

        /// <summary>
        /// A snapshot of the shift from the last Update call, read by the click handlers.
        /// </summary>
        public string LocationAddressLine1 { get; set; }
        public string LocationAddressLine2 { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationZipCode { get; set; }
        public double? LocationLatitude { get; set; }
        public double? LocationLongitude { get; set; }
        public Guid LocationId { get; set; }
        public string LocationName { get; set; }
        public Guid CostCodeId { get; set; }
        public string CostCodeName { get; set; }
        
        public ScheduleShiftView(Context context,
                              ViewGroup parent) : base(context, parent)
        {
            View = LayoutInflater.From(context).Inflate(
                Resource.Layout.ScheduleShiftView, Parent, attachToRoot: false);

            Background = View.FindViewById<LinearLayout>(Resource.Id.ScheduleDayItemsBackground);
            Time = View.FindViewById<TextView>(Resource.Id.ScheduleTime);
            Location = View.FindViewById<TextView>(Resource.Id.SchedulePlace);
            CostCode = View.FindViewById<TextView>(Resource.Id.ScheduleCostCode);
            ClockInButton = View.FindViewById<AppCompatButton>(Resource.Id.ClockInButton);
            ShiftDetailsButton = View.FindViewById<AppCompatButton>(Resource.Id.ShiftDetailsButton);
            // The button tint is set once here, while the text colour is reapplied on each Update.
            ViewCompat.SetBackgroundTintList(ClockInButton, ContextCompat.GetColorStateList(Context, Resource.Drawable.button_background_primary));
        }

        public void Update(ScheduleDaySubItemModel shiftRecord, int position)
        {
            CostCodeName = shiftRecord.CostCodeName;
            CostCodeId = shiftRecord.CostCodeId;
            LocationName = shiftRecord.LocationName;
            LocationId = shiftRecord.LocationId;
            LocationAddressLine1 = shiftRecord.LocationAddressLine1;
            LocationAddressLine2 = shiftRecord.LocationAddressLine2;
            LocationCity = shiftRecord.LocationCity;
            LocationState = shiftRecord.LocationState;
            LocationZipCode = shiftRecord.LocationZipCode;
            LocationLatitude = shiftRecord.LocationLatitude;
            LocationLongitude = shiftRecord.LocationLongitude;

            // Rows alternate colours by position: even positions (0, 2, …) get the first colour
            // and odd positions get the second.
            Background.SetBackgroundColor(position % 2 == 0 ? "#FDF7E1".ToColor() : "#F0F7FB".ToColor());
            Time.Text = shiftRecord.DateTimeText;
            Location.Text = shiftRecord.LocationText;
            CostCode.Text = shiftRecord.CostCodeText;

            ClockInButton.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Drawable.button_text_white));            
            ClockInButton.Visibility = shiftRecord.ShowClockInButton ? ViewStates.Visible : ViewStates.Gone;
            ClockInButton.Text = shiftRecord.ClockInButtonText;
            // Removing the handler before adding it keeps exactly one subscription, so a row
            // updated many times still fires once per tap.
            ClockInButton.Click -= ClockInButton_Click;
            ClockInButton.Click += ClockInButton_Click;

            ShiftDetailsButton.Visibility = shiftRecord.ShowDetailsButton ? ViewStates.Visible : ViewStates.Gone;
            ShiftDetailsButton.Click -= ShiftDetailsButton_Click;
            ShiftDetailsButton.Click += ShiftDetailsButton_Click;
            ShiftDetailsButton.Text = shiftRecord.DetailsButtonText;
        }

        void ClockInButton_Click(object sender, EventArgs e)
        {
            // Clock-in receives only the location and cost-code names and ids, not the address or
            // coordinates.
            ClockInCallback?.OnClockInPressed(LocationName, LocationId, CostCodeName, CostCodeId);
        }

        void ShiftDetailsButton_Click(object sender, EventArgs e)
        {
            // Shift details receive the address and coordinates but no ids or cost code. The
            // coordinates may be null.
            ShiftDetailsCallback?.OnShiftDetailsPressed(new ShiftDetailsParameters
            {
                LocationName = LocationName,
                AddressLine1 = LocationAddressLine1,
                AddressLine2 = LocationAddressLine2,
                LocationCity = LocationCity,
                LocationState = LocationState,
                LocationZipCode = LocationZipCode,
                LocationLatitude = LocationLatitude,
                LocationLongitude = LocationLongitude
            });
        }
    }
}
