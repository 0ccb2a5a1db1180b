/*
 * Contract for receiving an approve press, given the item's parent view.
 */
using Android.Views;

namespace Mobile.AndroidOS.Views
{
    public interface ICommandItemViewCallback
    {
        void OnApprovePressed(View parentView);
    }
}
