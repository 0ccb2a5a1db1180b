/*
 * Shows one employee's schedule card. It sets the name, the no-schedule text and the last-updated
 * text, and builds a vertical list of ScheduleDayView children from the model's days. Each Update
 * rebuilds that list from scratch and passes both callbacks down to every day view. The empty
 * layout is shown only when the employee has no days.
 */
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Fabric.ViewModels.Schedule;

namespace Mobile.AndroidOS.Views
{
[Android.Runtime.Register("mobile.androidos.views.ScheduleEmployeeView")]
public class ScheduleEmployeeView : ViewHost
{
	/// <summary>
	/// Copied into each day view during Update, so it must be set before Update is called.
	/// </summary>
	public IClockInCallback ClockInCallback;
	public IShiftDetailsCallback ShiftDetailsCallback;

	public ScheduleEmployeeView(Android.Content.Context context, ViewGroup parent) : base(context, parent)
	{
		View = LayoutInflater.From(context).Inflate(Resource.Layout.ScheduleEmployeeView, parent, false);

		EmployeeNameText = View.FindViewById<TextView>(Resource.Id.EmployeeNameText);
		EmployeeImageView = View.FindViewById<ImageView>(Resource.Id.EmployeeImageView);
		DaysView = View.FindViewById<LinearLayout>(Resource.Id.DaysView);
		EmptyLayout = View.FindViewById<RelativeLayout>(Resource.Id.EmptyLayout);
		NoScheduleLabel = View.FindViewById<TextView>(Resource.Id.NoScheduleLabel);
		LastUpdatedLabel = View.FindViewById<TextView>(Resource.Id.LastUpdatedLabel);
	}

	public void Update(ScheduleEmployeeModel item)
	{
		NoScheduleLabel.Text = item.NoScheduleText;
		EmployeeNameText.Text = item.EmployeeName;

		// A recycled holder can be bound to another employee, so old day views are dropped before
		// the new ones are built.
		DaysView.RemoveAllViews();
		foreach (var day in item.ScheduleDays)
		{
			var view = new ScheduleDayView(Context, DaysView)
			{
				ClockInCallback = ClockInCallback,
				ShiftDetailsCallback = ShiftDetailsCallback
			};
			DaysView.AddView(view.View);

			view.Update(day);
		}

		// Zero days shows the empty layout; one or more days hides it.
		EmptyLayout.Visibility = item.ScheduleDays.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

		LastUpdatedLabel.Text = item.LastUpdatedText;
	}

	public TextView EmployeeNameText { get; }
	public ImageView EmployeeImageView { get; }
	public LinearLayout DaysView { get; }
	public RelativeLayout EmptyLayout { get; }
	public TextView NoScheduleLabel { get; }
	public TextView LastUpdatedLabel { get; }

	public override View View { get; }
}
}
