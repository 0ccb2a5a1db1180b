/*
 * Inflates a row that shows an approval message and one approve button. Update fills and restyles
 * the row from an ApprovalMessageCommandItem. Clicks go to a callback that the owner assigns. The
 * constructor wires the click handler once, so Update can be called again and again to refresh the
 * same row for a new item.
 */
using Android.Widget;
using Android.Views;
using Android.Support.V4.Content;
using Android.Content;
using Fabric.ViewModels;
using System;
using Android.Support.V4.View;

namespace Mobile.AndroidOS.Views
{
    public class ApprovalMessageCommandItemView : ViewHost
    {
        public Button ApproveButton { get; }
        public TextView SignatureMessageLabel { get; }

        public override View View { get; }
        /// <summary>
        /// The owner sets this after construction. Until then, clicks do nothing because the call
        /// in the handler is null-conditional.
        /// </summary>
        public ICommandItemViewCallback ApproveAction { get; set; }

        public ApprovalMessageCommandItemView(Context context,
                               ViewGroup parent) : base(context, parent)
        {
            View = LayoutInflater.From(context).Inflate(
                Resource.Layout.ApprovalMessageCommandItemView, parent, attachToRoot: false);

            ApproveButton = View.FindViewById<Button>(Resource.Id.ApproveButton);

            // The handler is attached only here, not in Update, so refreshing a reused row never
            // stacks extra handlers.
            ApproveButton.Click += DetailsButton_Click;
            SignatureMessageLabel = View.FindViewById<TextView>(Resource.Id.SignatureMessageLabel);
        }

        void DetailsButton_Click(object sender, EventArgs e)
        {
            // The callback receives the row's root view, not the button that was tapped.
            ApproveAction?.OnApprovePressed(View);
        }

        public void Update(object obj)
        {
            // The as-cast yields null for any other type, and the next line would then throw, so
            // callers must pass an ApprovalMessageCommandItem.
            ApprovalMessageCommandItem commandItem = obj as ApprovalMessageCommandItem;

            SignatureMessageLabel.Text = commandItem.Message;
            ApproveButton.Text = commandItem.ButtonText;
            // When approval can't be changed, the button stays visible but disabled.
            ApproveButton.Enabled = commandItem.CanChangeApproval;

            // The two states swap colours: approved gives a white background with primary text,
            // and not approved gives a primary background with white text. Both branches set
            // background and text, so a reused row never keeps the previous item's look.
            if (commandItem.IsApproved)
            {
                ViewCompat.SetBackgroundTintList(ApproveButton, 
                                                 ContextCompat.GetColorStateList(Context, 
                                                                                 Resource.Drawable.button_background_white));
                ApproveButton.SetTextColor(ContextCompat.GetColorStateList(Context,
                                                                          Resource.Drawable.button_text_primary));
            }
            else
            {
                ViewCompat.SetBackgroundTintList(ApproveButton,
                                                 ContextCompat.GetColorStateList(Context,
                                                                                 Resource.Drawable.button_background_primary));
                ApproveButton.SetTextColor(ContextCompat.GetColorStateList(Context,
                                                                          Resource.Drawable.button_text_white));
            }
        }
    }
}
