/*
 * Screen for CollectViewModel. CreateView inflates the layout and keeps its three message views
 * and three buttons. Bind adds, on top of the base bindings, text bindings for the labels and
 * messages, the details button's visibility, and click bindings to three commands. All are
 * registered through B, so they are disposed on stop. The exported overrides only forward to the
 * base class, publishing those methods to Java under fixed names.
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
    /// <summary>
    /// Register fixes the Java-side name of this managed class.
    /// </summary>
    [Register("mobile.androidos.views.CollectFragment")]
    public class CollectFragment : BaseFragment<CollectViewModel>
    {
        private TextView MessageTextView { get; set; }
        private TextView BatteryTextView { get; set; }
        private TextView SyncTextView { get; set; }
        private Button CollectButton { get; set; }
        private Button DetailsButton { get; set; }
        private Button SyncButton { get; set; }

        /// <summary>
        /// Each property set here is used by Bind, which runs later in OnStart.
        /// </summary>
        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.CollectFragment, container, false);
            MessageTextView = view.FindViewById<TextView>(Resource.Id.MessageTextView);
            BatteryTextView = view.FindViewById<TextView>(Resource.Id.BatteryTextView);
            SyncTextView = view.FindViewById<TextView>(Resource.Id.SyncTextView);
            CollectButton = view.FindViewById<Button>(Resource.Id.CollectButton);
            DetailsButton = view.FindViewById<Button>(Resource.Id.DetailsButton);
            SyncButton = view.FindViewById<Button>(Resource.Id.SyncButton);
            return view;
        }

        protected override void Bind()
        {
            base.Bind();

            // Button labels come from the view model.
            B(this.OneWayBind(ViewModel, vm => vm.CollectButtonText, v => v.CollectButton.Text));
            B(this.OneWayBind(ViewModel, vm => vm.DetailsButtonText, v => v.DetailsButton.Text));
            B(this.OneWayBind(ViewModel, vm => vm.SyncButtonText, v => v.SyncButton.Text));


            // The three status messages are one-way, from the view model to the text views.
            B(this.OneWayBind(ViewModel, vm => vm.CollectMessage, v => v.MessageTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.BatteryMessage, v => v.BatteryTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.SyncMessage, v => v.SyncTextView.Text));

            // Shows or hides the details button according to the view model.
            B(this.OneWayBind(ViewModel, vm => vm.IsDetailsVisible, v => v.DetailsButton.Visibility));

            // Clicking each button executes the matching view model command.
            B(this.BindCommand(ViewModel, vm => vm.CollectCommand, v => v.CollectButton));
            B(this.BindCommand(ViewModel, vm => vm.DetailsCommand, v => v.DetailsButton));
            B(this.BindCommand(ViewModel, vm => vm.SyncCommand, v => v.SyncButton));

        }

        /// <summary>
        /// Export makes these forwarding overrides callable from Java as viewModelId,
        /// screenDismissed and backPressed.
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
