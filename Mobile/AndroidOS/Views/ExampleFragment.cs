/*
 * Shows a screen with one button. CreateView inflates the layout and stores the button, and Bind
 * connects it to the view model's ExampleCommand, so a tap runs that command. The lifecycle
 * overrides, Unbind and the three Java-exported methods only call their base implementations.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Fabric.ViewModels;
using Fabric.Extensions;
using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
    [Android.Runtime.Register("mobile.androidos.views.ExampleFragment")]
    public class ExampleFragment : BaseFragment<ExampleViewModel>
    {
        public global::Android.Widget.Button ExampleButton { get; private set; }

        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Inflates without attaching to the container; ExampleButton must be set here because the
        /// command binding in Bind reads it.
        /// </summary>
        protected override global::Android.Views.View CreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.ExampleFragment, container, false);
            ExampleButton = view.FindViewById<global::Android.Widget.Button>(Resource.Id.ExampleButton);

            return view;
        }

        protected override void Bind()
        {
            base.Bind();

            // Wrapped in B like every binding in these fragments.
            B(this.BindCommand(ViewModel, vm => vm.ExampleCommand, v => v.ExampleButton));
        }

        protected override void Unbind()
        {
            base.Unbind();
        }

        /// <summary>
        /// Export makes the base methods callable from Java under these names.
        /// </summary>
        [Java.Interop.Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        [Java.Interop.Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        [Java.Interop.Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }
    }
}
