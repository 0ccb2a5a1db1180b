/*
 * Screen for CollectingViewModel. It inflates its layout, keeps the progress bar and status text,
 * and adds one binding to the base bindings, from the view model's Status to the text view. The
 * exported overrides forward to the base class so Java can call them by fixed names.
 */
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Java.Interop;
using ReactiveUI.AndroidSupport;
using Mobile.AndroidOS.Services;
using ReactiveUI;
using Screen = Fabric.Services.Screen;

namespace Mobile.AndroidOS.Views
{
    [Register("mobile.androidos.views.CollectingFragment")]
    public class CollectingFragment : BaseFragment<CollectingViewModel>
    {
        private ProgressBar StatusProgressBar { get; set; }
        private TextView StatusTextView { get; set; }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.CollectingFragment, container, false);
            StatusProgressBar = view.FindViewById<ProgressBar>(Resource.Id.StatusProgressBar);
            StatusTextView = view.FindViewById<TextView>(Resource.Id.StatusTextView);
            return view;
        }

        protected override void Bind()
        {
            base.Bind();
            // Registered through B, so Unbind disposes it with the base bindings on stop.
            B(this.OneWayBind(ViewModel, vm => vm.Status, v => v.StatusTextView.Text));
        }

        /// <summary>
        /// Export publishes these forwarding overrides to Java under the given names.
        /// </summary>
        [Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        [Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        [Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }
    }
}
