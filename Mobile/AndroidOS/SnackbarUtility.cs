/*
 * Shows a snackbar over an activity's content view with the message tinted white. An action button
 * and a callback run on dismissal are both optional.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Java.Lang;
using View = Android.Views.View;


namespace Mobile.AndroidOS
{
    public static class SnackbarUtility
    {
        public static void SnackbarWithMessage(Activity activity, string message, string actionText = null, long duration = 2500L, Action actionBlock = null, Action dismissalBlock = null)
        {
            View view = activity.FindViewById(Android.Resource.Id.Content);

            // A duration of -1 becomes 100,000,000 ms, about 27.8 hours, so in practice the
            // snackbar stays until something else dismisses it. The value still fits the int cast
            // below.
            if (duration == -1L)
            {
                duration = 100000000L;
            }

            var spannableString = new SpannableStringBuilder(message);
            var span            = new ForegroundColorSpan(new Color(255, 255, 255));

            spannableString.SetSpan(span, 0, spannableString.Length(), SpanTypes.InclusiveInclusive);

            var snackbar = Snackbar.Make(view, spannableString, (int)duration);

            if (actionBlock != null)
            {
                // Both callbacks ignore the view argument and only run the caller's action.
                Action<View> v = (_view => actionBlock());
                snackbar.SetAction(actionText, v);
            }

            if (dismissalBlock != null)
            {
                Action<View> v = (_view => dismissalBlock());
                snackbar.SetCallback(new SnackbarCallback(v));
            }

            snackbar.Show();
        }

        public class SnackbarCallback : Snackbar.Callback
        {
            readonly Action<View> _action;
            public SnackbarCallback(Action<View> action) { _action = action; }

            public override void OnDismissed(Snackbar snackbar, int evt)
            {
                // Runs for every dismissal cause, since the event code is ignored. The caller's
                // action runs before the base handler.
                _action(snackbar.View);
                base.OnDismissed(snackbar, evt);
            }
        }
    }
}
