/*
 * Inflates one text row for a single problem message. ApprovalProblemItemView adds the row's View
 * to its list and sets the text through Update.
 */
using Android.Widget;
using Android.Views;
using Android.Content;

namespace Mobile.AndroidOS.Views
{
    public class ProblemItemView : ViewHost
    {
        public TextView ProblemTextView { get; }

        public override View View { get; }

        public ProblemItemView(Context context,
                               ViewGroup parent) : base(context, parent)
        {
            // With attachToRoot false, the parent only supplies layout parameters, so the caller
            // must add View itself.
            View = LayoutInflater.From(context).Inflate(
                Resource.Layout.ProblemItemView, parent, attachToRoot: false);

            ProblemTextView = View.FindViewById<TextView>(Resource.Id.ProblemTextView);
        }

        public void Update(string text)
        {
            ProblemTextView.Text = text;
        }

    }
}
