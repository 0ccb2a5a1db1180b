/*
 * Builds one card for a single TimeCardItem. The constructor inflates the layout and caches its
 * subviews. Update writes the hour totals, labels, employee name and last-updated text, then
 * rebuilds the day list with one TimeCardRecordDayView per day. The problem-icon flag and
 * analytics feature given to Update are passed unchanged to every day view.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fabric.Services;
using Fabric.ViewModels;
using Mobile.Shared;

namespace Mobile.AndroidOS.Views
{
    [Register("mobile.androidos.views.TimeCardItemView")]
    public class TimeCardItemView : ViewHost
    {
        public CardView CardView { get; }
        public TextView RegHoursTextView { get; }
        public TextView Ot1HoursTextView { get; }
        public TextView Ot2HoursTextView { get; }
        public TextView TotalHoursTextView { get; }
        public TextView RegHoursLabelTextView { get; }
        public TextView Ot1HoursLabelTextView { get; }
        public TextView Ot2HoursLabelTextView { get; }
        public TextView TotalHoursLabelTextView { get; }
        public LinearLayout DaysView { get; }
        public TextView EmployeeNameText { get; }
        public ImageView EmployeeImageView { get; }
        public TextView LastUpdatedText { get; }

        public override View View { get; }

        public TimeCardItemView(Context context, ViewGroup parent) : base(context, parent)
        {
            // Inflated without attaching; the RecyclerView attaches it once the view holder has
            // wrapped it.
            View = LayoutInflater.From(context).Inflate(Resource.Layout.TimeCardItemView, parent, false);
            CardView = View.FindViewById<CardView>(Resource.Id.CardView);
            RegHoursTextView = View.FindViewById<TextView>(Resource.Id.RegHoursTextView);
            Ot1HoursTextView = View.FindViewById<TextView>(Resource.Id.Ot1HoursTextView);
            Ot2HoursTextView = View.FindViewById<TextView>(Resource.Id.Ot2HoursTextView);
            TotalHoursTextView = View.FindViewById<TextView>(Resource.Id.TotalHoursTextView);
            RegHoursLabelTextView = View.FindViewById<TextView>(Resource.Id.RegHoursLabelTextView);
            Ot1HoursLabelTextView = View.FindViewById<TextView>(Resource.Id.Ot1HoursLabelTextView);
            Ot2HoursLabelTextView = View.FindViewById<TextView>(Resource.Id.Ot2HoursLabelTextView);
            TotalHoursLabelTextView = View.FindViewById<TextView>(Resource.Id.TotalHoursLabelTextView);
            DaysView = View.FindViewById<LinearLayout>(Resource.Id.DaysView);
            EmployeeNameText = View.FindViewById<TextView>(Resource.Id.EmployeeNameText);
            EmployeeImageView = View.FindViewById<ImageView>(Resource.Id.EmployeeImageView);
            LastUpdatedText = View.FindViewById<TextView>(Resource.Id.LastUpdatedText);
            // The corner radius is set in pixels, read from the card_corner_radius dimension.
            CardView.Radius = context.Resources.GetDimensionPixelSize(Resource.Dimension.card_corner_radius);
        }

        public void Update(TimeCardItem item, bool isProblemVisible, AnalyticsService.Feature analyticsFeature)
        {
            // All four hour values go through TextViewTimeCardHours.SetHours, the same formatter
            // used for day and record hours.
            TextViewTimeCardHours.SetHours(RegHoursTextView, item.RegularHours);
            TextViewTimeCardHours.SetHours(Ot1HoursTextView, item.Overtime1Hours);
            TextViewTimeCardHours.SetHours(Ot2HoursTextView, item.Overtime2Hours);
            TextViewTimeCardHours.SetHours(TotalHoursTextView, item.TotalHours);

            RegHoursLabelTextView.Text = item.RegularHoursLabel;
            TotalHoursLabelTextView.Text = item.TotalHoursLabel;
            Ot1HoursLabelTextView.Text = item.Overtime1HoursLabel;
            Ot2HoursLabelTextView.Text = item.Overtime2HoursLabel;

            EmployeeNameText.Text = item.EmployeeName;
            LastUpdatedText.Text = item.LastUpdated;

            // Clearing first matters because holders are reused. A card last bound to seven days
            // and then rebound to an item with five ends with five day rows, not twelve.
            DaysView.RemoveAllViews();
            foreach (TimeCardItemDay day in item.Days)
            {
                // Each day gets a new view, so expand state lives on the TimeCardItemDay rather
                // than on the view, and it survives this rebuild.
                TimeCardRecordDayView view = new TimeCardRecordDayView(Context, DaysView, analyticsFeature, isProblemVisible);

                // The day view is attached to DaysView before its Update fills it.
                DaysView.AddView(view.View);
                view.Update(day);
            }
        }
    }
}
