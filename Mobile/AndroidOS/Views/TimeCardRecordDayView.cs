/*
 * Shows one day of a time card as a header row above a collapsible list of record rows. The header
 * holds the day text, hours, problem icon and expand arrow, and each record row has its own
 * collapsible breakdown of hours. Expanded state is read from and written to the TimeCardItemDay
 * and TimeCardItemRecord objects, so a rebuilt view shows what the user last opened. Update must
 * run before the header can be tapped, because View_Click reads the item that Update stores. An
 * analytics tap is reported only when a day or record is expanded, never when it is collapsed.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Views;
using Android.Widget;
using Fabric.Services;
using Fabric.ViewModels;

namespace Mobile.AndroidOS.Views
{
    [Register("mobile.androidos.views.TimeCardRecordDayView")]
    public class TimeCardRecordDayView : ViewHost
    {
        public TextView LeftTextView { get; }
        public TextView RightHoursTextView { get; }
        public RelativeLayout HeaderView { get; }
        public LinearLayout RecordsView { get; }
        public ImageView CollapseImage { get; }
        public ImageView ProblemsIcon { get; }

        public override View View { get; }

        /// <summary>
        /// Set by Update and read by the header click handler; it is null until the first Update.
        /// </summary>
        private TimeCardItemDay _item;
        /// <summary>
        /// Problem icons on the day and on each record show only when this flag and the item's
        /// HasProblems are both true.
        /// </summary>
        private readonly bool _isProblemVisible;
        private readonly AnalyticsService.Feature _analyticsFeature;

        public TimeCardRecordDayView(Context context, ViewGroup parent, AnalyticsService.Feature analyticsFeature, bool isProblemVisible = false) : base(context, parent)
        {
            _isProblemVisible = isProblemVisible;
            _analyticsFeature = analyticsFeature;

            View = LayoutInflater.From(context).Inflate(Resource.Layout.TimeCardRecordDayView, parent, false);
            LeftTextView = View.FindViewById<TextView>(Resource.Id.LeftTextView);
            RightHoursTextView = View.FindViewById<TextView>(Resource.Id.RightHoursTextView);
            HeaderView = View.FindViewById<RelativeLayout>(Resource.Id.HeaderView);
            RecordsView = View.FindViewById<LinearLayout>(Resource.Id.RecordsView);
            CollapseImage = View.FindViewById<ImageView>(Resource.Id.CollapseImage);
            ProblemsIcon = View.FindViewById<ImageView>(Resource.Id.ProblemsIcon);

            // Subscribed once per instance in the constructor, so each day view has a single
            // header handler.
            HeaderView.Click += View_Click;
            DrawableCompat.SetTint(DrawableCompat.Wrap(CollapseImage.Drawable).Mutate(), ContextCompat.GetColor(Context, Resource.Color.primary_text));
        }

        public void Update(TimeCardItemDay item)
        {
            _item = item;

            // Record rows are rebuilt first; the visibility settings below read the same item.
            UpdateRecordsForDay(item);

            // This is static state taken from the model: the arrow is turned 180 degrees when
            // expanded and 0 when collapsed, with no animation.
            RecordsView.Visibility = item.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
            ProblemsIcon.Visibility = _isProblemVisible && item.HasProblems ? ViewStates.Visible : ViewStates.Gone;
            CollapseImage.Visibility = item.IsExpandVisible ? ViewStates.Visible : ViewStates.Gone;
            CollapseImage.Rotation = item.IsExpanded ? 180 : 0;
            DrawableCompat.SetTint(DrawableCompat.Wrap(CollapseImage.Drawable).Mutate(), ContextCompat.GetColor(Context, Resource.Color.primary_text));

            LeftTextView.Text = item.DayHeaderTextLeft;
            TextViewTimeCardHours.SetHours(RightHoursTextView, item.DayHours);
            // The hours text is enabled only for days that can expand.
            RightHoursTextView.Enabled = item.IsExpandVisible;
        }

        private void View_Click(object sender, EventArgs e)
        {
            // Days whose IsExpandVisible is false ignore taps, so their records stay in whatever
            // state Update set.
            if (_item.IsExpandVisible)
            {
                // The static angle set by Update is cleared before either animation runs.
                CollapseImage.Rotation = 0;

                if (!_item.IsExpanded)
                {
                    // The analytics service is resolved from the shared container on each tap that
                    // expands the day.
                    var analyticsService = DryIoc.Resolver.Resolve<IAnalyticsService>(Shared.Ioc.Container);
                    analyticsService.Tap(_analyticsFeature, AnalyticsService.Property.ExpandButton);

                    // Writes to the shared day model, so the next Update of this day shows it
                    // expanded, even on a rebuilt view.
                    _item.IsExpanded = true;
                    AnimationUtility.AnimateRotateRight(CollapseImage, 180, CollapseImage.Width, CollapseImage.Height);
                }
                else
                {
                    _item.IsExpanded = false;
                    AnimationUtility.AnimateRotateLeft(CollapseImage, 180, CollapseImage.Width, CollapseImage.Height);
                }

                RecordsView.Visibility = _item.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void UpdateRecordsForDay(TimeCardItemDay day)
        {
            // Clearing first keeps a repeated Update on the same instance from stacking duplicate
            // record rows.
            RecordsView.RemoveAllViews();
            LayoutInflater inflater = LayoutInflater.From(Context);

            foreach (TimeCardItemRecord record in day.Records)
            {
                // Inflated without attaching; AddView below attaches it to RecordsView.
                View recordView = inflater.Inflate(Resource.Layout.TimeCardRecordView, Parent, false);
                ConfigureRecordView(recordView, record);
                RecordsView.AddView(recordView);
            }
        }

        private void ConfigureRecordView(View view, TimeCardItemRecord timeRecord)
        {
            RelativeLayout hoursHeaderView = view.FindViewById<RelativeLayout>(Resource.Id.TotalHoursHeaderView);
            LinearLayout hoursDetailLayout = view.FindViewById<LinearLayout>(Resource.Id.HourDetailLayout);
            // A freshly inflated record shows its details as the record last left them.
            hoursDetailLayout.Visibility = timeRecord.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
            // The handler captures this record, its row and its detail layout, so each inflated
            // row toggles only its own record. The arrow is looked up when the tap happens.
            hoursHeaderView.Click += (sender, e) =>
            {
                ImageView collapseImage = view.FindViewById<ImageView>(Resource.Id.CollapseImage);

                // This is the same toggle as the day header, but with no IsExpandVisible check, so
                // every record row can expand.
                if (!timeRecord.IsExpanded)
                {
                    var analyticsService = DryIoc.Resolver.Resolve<IAnalyticsService>(Shared.Ioc.Container);
                    analyticsService.Tap(_analyticsFeature, AnalyticsService.Property.ExpandRecordButton);

                    timeRecord.IsExpanded = true;
                    AnimationUtility.AnimateRotateRight(collapseImage, 180, collapseImage.Width, collapseImage.Height);
                }
                else
                {
                    timeRecord.IsExpanded = false;
                    AnimationUtility.AnimateRotateLeft(collapseImage, 180, collapseImage.Width, collapseImage.Height);
                }

                hoursDetailLayout.Visibility = timeRecord.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
            };

            ImageView problemView = view.FindViewById<ImageView>(Resource.Id.ProblemsIcon);
            // Same rule as the day's icon: it stays hidden whenever problems are switched off for
            // the screen.
            problemView.Visibility = _isProblemVisible && timeRecord.HasProblems ? ViewStates.Visible : ViewStates.Gone;

            TextView locationTextView = view.FindViewById<TextView>(Resource.Id.LocationTextView);
            locationTextView.Text = timeRecord.LocationName;

            TextView costCodeTextView = view.FindViewById<TextView>(Resource.Id.CostCodeTextView);
            costCodeTextView.Text = timeRecord.CostCodeName;

            TextView timeTextView = view.FindViewById<TextView>(Resource.Id.TimeTextView);
            timeTextView.Text = timeRecord.TimeText;

            TextView totalHoursTextView = view.FindViewById<TextView>(Resource.Id.TotalHoursTextView);
            // Record hours use the same SetHours formatting as the day and card totals.
            TextViewTimeCardHours.SetHours(totalHoursTextView, timeRecord.TotalHours);

            TextView regularHoursTextView = view.FindViewById<TextView>(Resource.Id.RegHoursTextView);
            TextViewTimeCardHours.SetHours(regularHoursTextView, timeRecord.RegularHours);

            TextView ot1HoursTextView = view.FindViewById<TextView>(Resource.Id.Ot1HoursTextView);
            TextViewTimeCardHours.SetHours(ot1HoursTextView, timeRecord.Overtime1Hours);

            TextView ot2HoursTextView = view.FindViewById<TextView>(Resource.Id.Ot2HoursTextView);
            TextViewTimeCardHours.SetHours(ot2HoursTextView, timeRecord.Overtime2Hours);

            TextView totalHoursLabelTextView = view.FindViewById<TextView>(Resource.Id.TotalHoursLabelTextView);
            totalHoursLabelTextView.Text = timeRecord.TotalHoursLabel;

            TextView regularHoursLabelTextView = view.FindViewById<TextView>(Resource.Id.RegHoursLabelTextView);
            regularHoursLabelTextView.Text = timeRecord.RegularHoursLabel;

            TextView ot1HoursLabelTextView = view.FindViewById<TextView>(Resource.Id.Ot1HoursLabelTextView);
            ot1HoursLabelTextView.Text = timeRecord.Overtime1HoursLabel;

            TextView ot2HoursLabelTextView = view.FindViewById<TextView>(Resource.Id.Ot2HoursLabelTextView);
            ot2HoursLabelTextView.Text = timeRecord.Overtime2HoursLabel;
        }
    }
}
