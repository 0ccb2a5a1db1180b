/*
 * Renders one schedule day as a collapsible card: a header with the day text and shift count, an
 * arrow, and a list of shift rows. Update stores the model and rebuilds the rows. A tap on the
 * card flips the model's IsExpanded flag, animates the arrow, and shows or hides the rows and
 * dividers. The expanded state lives on the ScheduleDayModel rather than the view, so a view
 * rebound to the same day shows it the same way. Both callbacks must be assigned before Update,
 * because they are copied into each shift row as it is built.
 */
using System;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using DryIoc;
using Fabric.Services;
using Fabric.ViewModels;
using Mobile.Shared;
using Mobile.Shared.ValueConverters;

namespace Mobile.AndroidOS.Views
{
[Android.Runtime.Register("mobile.androidos.views.ScheduleDayView")]
public class ScheduleDayView : ViewHost
{
	/// <summary>
	/// Handed to each ScheduleShiftView when UpdateShiftsForDay builds it, so a value set after
	/// Update does not reach the rows already built.
	/// </summary>
	public IClockInCallback ClockInCallback;
	public IShiftDetailsCallback ShiftDetailsCallback;
	/// <summary>
	/// Model from the last Update; View_Click reads and flips its IsExpanded flag, so clicks are
	/// handled only after Update has run.
	/// </summary>
	ScheduleDayModel _item;

	public ScheduleDayView(Android.Content.Context context, ViewGroup parent) : base(context, parent)
	{
		// attachToRoot is false because the caller adds View to its own container.
		View = LayoutInflater.From(context).Inflate(Resource.Layout.ScheduleDayView, parent, false);
		View.Click += View_Click;

		LeftTextView = View.FindViewById<TextView>(Resource.Id.LeftTextView);
		ShiftCountTextView = View.FindViewById<TextView>(Resource.Id.ShiftCountTextView);
		RecordsView = View.FindViewById<LinearLayout>(Resource.Id.RecordsView);
		CollapseImage = View.FindViewById<ImageView>(Resource.Id.CollapseImage);
		TopDivider = View.FindViewById<FrameLayout>(Resource.Id.TopDivider);
		BottomDivider = View.FindViewById<FrameLayout>(Resource.Id.BottomDivider);

		// Mutate gives the arrow its own drawable state, so the tint does not spread to other
		// views using the same drawable resource.
		Android.Support.V4.Graphics.Drawable.DrawableCompat.SetTint(
			Android.Support.V4.Graphics.Drawable.DrawableCompat.Wrap(CollapseImage.Drawable).Mutate(),
			Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.primary_text));
	}

	public TextView LeftTextView { get; }
	public TextView ShiftCountTextView { get; }
	public LinearLayout RecordsView { get; }
	public ImageView CollapseImage { get; }

	public FrameLayout TopDivider { get; }
	public FrameLayout BottomDivider { get; }

	public override View View { get; }

	public void Update(ScheduleDayModel item)
	{
		_item = item;

		UpdateShiftsForDay(item);
		UpdateRecordsVisibility(item);

		// Sets the arrow without animation, which suits a rebind: 180 degrees when expanded, 0
		// when collapsed.
		CollapseImage.Visibility = item.IsExpandVisible ? ViewStates.Visible : ViewStates.Gone;
		CollapseImage.Rotation = item.IsExpanded ? 180 : 0;
		LeftTextView.Text = item.DayHeaderTextLeft;
		ShiftCountTextView.Text = item.ShiftCountString();
	}

	void View_Click(object sender, EventArgs e)
	{
		// Days whose expand arrow is hidden ignore taps, and their expanded state never changes.
		if (!_item.IsExpandVisible)
		{
			return;
		}

		CollapseImage.Rotation = 0;
		if (!_item.IsExpanded)
		{
			// Only expanding is reported to analytics; collapsing is not.
			var analyticsService = Ioc.Container.Resolve<IAnalyticsService>();
			analyticsService.Tap(AnalyticsService.Feature.Schedule, AnalyticsService.Property.ExpandButton);

			_item.IsExpanded = true;

			AnimationUtility.AnimateRotateRight(CollapseImage, 180, CollapseImage.Width, CollapseImage.Height);
		}
		else
		{
			_item.IsExpanded = false;

			AnimationUtility.AnimateRotateLeft(CollapseImage, 180, CollapseImage.Width, CollapseImage.Height);
		}

		// Runs after the flag flip, so the rows and dividers follow the new state.
		UpdateRecordsVisibility(_item);
	}

	void UpdateRecordsVisibility(ScheduleDayModel day)
	{
		RecordsView.Visibility = day.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
		TopDivider.Visibility = day.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
		BottomDivider.Visibility = day.IsExpanded ? ViewStates.Visible : ViewStates.Gone;
	}

	void UpdateShiftsForDay(ScheduleDayModel day)
	{
		// Clears the rows of any earlier day, because the same view can be updated again.
		RecordsView.RemoveAllViews();

		// Rows are numbered from 1, so a day with three shifts passes 1, 2 and 3.
		int shiftIndex = 1;
		foreach (var shift in day.Shifts)
		{
			var view = new ScheduleShiftView(Context, Parent);
			view.ClockInCallback = ClockInCallback;
			view.ShiftDetailsCallback = ShiftDetailsCallback;
			RecordsView.AddView(view.View);

			view.Update(shift, shiftIndex);

			shiftIndex++;
		}
	}
}
}
