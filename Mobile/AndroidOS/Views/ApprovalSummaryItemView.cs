/*
 * Holds one card of an approval summary list. The constructor inflates the card and caches its
 * hour values, hour labels, employee name, image and details button, and Update fills them from an
 * ApprovalSummaryItem. Pressing the details button passes the card view to the callback in
 * DetailsAction.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Mobile.AndroidOS.Utils;
using System;
using Android.Runtime;

namespace Mobile.AndroidOS.Views
{
	[Register("mobile.androidos.views.ApprovalSummaryItemView")]
	public class ApprovalSummaryItemView : ViewHost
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

		public TextView EmployeeNameText { get; }
		public ImageView EmployeeImageView { get; }

		public Button DetailsButton { get; }

		public override View View { get; }

		public ISummaryItemViewCallback DetailsAction { get; set; }

		public ApprovalSummaryItemView(Android.Content.Context context, ViewGroup parent)
			: base(context, parent)
		{
			// The card layout is inflated unattached; the parent only supplies layout parameters.
			View = LayoutInflater.From(context).Inflate(Resource.Layout.ApprovalSummaryItemView, parent, false);

			CardView = View.FindViewById<CardView>(Resource.Id.CardView);

			RegHoursTextView = View.FindViewById<TextView>(Resource.Id.RegHoursTextView);
			Ot1HoursTextView = View.FindViewById<TextView>(Resource.Id.Ot1HoursTextView);
			Ot2HoursTextView = View.FindViewById<TextView>(Resource.Id.Ot2HoursTextView);
			TotalHoursTextView = View.FindViewById<TextView>(Resource.Id.TotalHoursTextView);

			RegHoursLabelTextView = View.FindViewById<TextView>(Resource.Id.RegHoursLabelTextView);
			Ot1HoursLabelTextView = View.FindViewById<TextView>(Resource.Id.Ot1HoursLabelTextView);
			Ot2HoursLabelTextView = View.FindViewById<TextView>(Resource.Id.Ot2HoursLabelTextView);
			TotalHoursLabelTextView = View.FindViewById<TextView>(Resource.Id.TotalHoursLabelTextView);

			EmployeeNameText = View.FindViewById<TextView>(Resource.Id.EmployeeNameText);
			EmployeeImageView = View.FindViewById<ImageView>(Resource.Id.EmployeeImageView);

			DetailsButton = View.FindViewById<Button>(Resource.Id.DetailsButton);

			// The corner radius is read in pixels from a dimension resource and applied in code.
			CardView.Radius = context.Resources.GetDimensionPixelSize(Resource.Dimension.card_corner_radius);

			DetailsButton.Click += DetailsButton_Click;
		}

		private void DetailsButton_Click(object sender, EventArgs e)
		{
			// Without an assigned callback the press does nothing.
			DetailsAction?.OnDetailsPressed(View);
		}
		public void Update(object obj)
		{
			// An argument of any other type becomes null here, and the first property read below
			// then throws a NullReferenceException.
			var approvalSummaryItem = obj as ApprovalSummaryItem;

			// Regular, first overtime, second overtime and total hours are written through
			// TextViewTimeCardHours.SetHours instead of being set as text directly, while the
			// labels below come straight from the item.
			TextViewTimeCardHours.SetHours(RegHoursTextView, approvalSummaryItem.RegularHours);
			TextViewTimeCardHours.SetHours(Ot1HoursTextView, approvalSummaryItem.Overtime1Hours);
			TextViewTimeCardHours.SetHours(Ot2HoursTextView, approvalSummaryItem.Overtime2Hours);
			TextViewTimeCardHours.SetHours(TotalHoursTextView, approvalSummaryItem.TotalHours);

			RegHoursLabelTextView.Text = approvalSummaryItem.RegularHoursLabel;
			TotalHoursLabelTextView.Text = approvalSummaryItem.TotalHoursLabel;
			Ot1HoursLabelTextView.Text = approvalSummaryItem.Overtime1HoursLabel;
			Ot2HoursLabelTextView.Text = approvalSummaryItem.Overtime2HoursLabel;

			EmployeeNameText.Text = approvalSummaryItem.EmployeeName;
			// Invisible rather than Gone, so a card without details keeps the button's space and
			// lines up with cards that show it.
			DetailsButton.Visibility = approvalSummaryItem.DetailsButtonEnabled ? ViewStates.Visible : ViewStates.Invisible;
			DetailsButton.Text = approvalSummaryItem.DetailsButtonText;
		}
	}
}
