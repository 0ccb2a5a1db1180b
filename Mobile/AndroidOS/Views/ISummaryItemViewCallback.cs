/*
 * Contract for receiving a details press, given the item's parent view.
 */
using Android.Views;

namespace Mobile.AndroidOS.Views
{
    public interface ISummaryItemViewCallback
    {
        void OnDetailsPressed(View parentView);
    }
}
