/*
 * Progress screen with a progress bar and a status line whose text follows the view model's Status
 * through a single one-way binding. The remaining overrides only delegate to the base class and
 * are exported to Java under fixed names.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Java.Interop;
using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
    [global::Android.Runtime.Register("mobile.androidos.views.IdentifyingFragment")]
    public class IdentifyingFragment : BaseFragment<IdentifyingViewModel>
    {
        ProgressBar StatusProgressBar { get; set; }
        TextView StatusTextView { get; set; }

        /// <summary>
        /// The widgets are cached here so that Bind can reach StatusTextView.
        /// </summary>
        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.IdentifyingFragment, container, false);

            StatusProgressBar = view.FindViewById<ProgressBar>(Resource.Id.StatusProgressBar);
            StatusTextView = view.FindViewById<TextView>(Resource.Id.StatusTextView);
            return view;
        }

        protected override void Bind()
        {
            base.Bind();

            // Status is the only view-model value this screen binds.
            B(this.OneWayBind(ViewModel, vm => vm.Status, v => v.StatusTextView.Text));
        }

        /// <summary>
        /// Export publishes these overrides to Java as viewModelId, screenDismissed and
        /// backPressed.
        /// </summary>
        [global::Java.Interop.Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        [global::Java.Interop.Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        [global::Java.Interop.Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }
    }
}
