/*
 * Wraps one approve button for a list row. The constructor inflates the layout and wires the
 * click, Update restyles the button from an ApprovalCommandItem, and a press is passed to whatever
 * callback is assigned to ApproveAction.
 */
using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Content;
using Fabric.ViewModels;
using System;
using Android.Runtime;

namespace Mobile.AndroidOS.Views
{
	[Register("mobile.androidos.views.ApprovalCommandItemView")]
	public class ApprovalCommandItemView : ViewHost
	{
		public Button ApproveButton { get; }
		public override View View { get; }

		public ICommandItemViewCallback ApproveAction { get; set; }

		public ApprovalCommandItemView(Android.Content.Context context, ViewGroup parent)
			: base(context, parent)
		{
			// Inflated with attachToRoot false, so the parent only supplies layout parameters and
			// the caller decides when the row is added.
			View = LayoutInflater.From(context).Inflate(Resource.Layout.ApprovalCommandItemView, parent, false);

			ApproveButton = View.FindViewById<Button>(Resource.Id.ApproveButton);

			ApproveButton.Click += DetailsButton_Click;
		}

		private void DetailsButton_Click(object sender, EventArgs e)
		{
			// With no callback assigned the press is dropped; the callback receives the whole row
			// view, not the button.
			ApproveAction?.OnApprovePressed(View);
		}

		public void Update(object obj)
		{
			var approvalCommandItem = obj as ApprovalCommandItem;

			ApproveButton.Text = approvalCommandItem.ButtonText;
			ApproveButton.Enabled = approvalCommandItem.CanChangeApproval;
			

			// Approved items get a white background with primary-coloured text; other items get
			// the reverse, a primary background with white text.
			if (approvalCommandItem.IsApproved)
			{
				ViewCompat.SetBackgroundTintList(ApproveButton, (ContextCompat.GetColorStateList(this.Context, Resource.Drawable.button_background_white)));
				ApproveButton.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Drawable.button_text_primary));
			}
			else
			{
				ViewCompat.SetBackgroundTintList(ApproveButton, (ContextCompat.GetColorStateList(this.Context, Resource.Drawable.button_background_primary)));
				ApproveButton.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Drawable.button_text_white));
			}
		}
	}
}
