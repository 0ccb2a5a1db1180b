/*
 * Shows a dialog built from one layout whose title, message, progress bar and two buttons are
 * driven entirely by a PrivacyPolicyViewModel. CreateView inflates the layout, looks up the
 * widgets, then binds the texts, the IsLoading flag and the two commands, passing each binding to
 * B. ShouldPrompt stands apart as a static entry point that resolves two services from the
 * container and lets the view model decide whether to prompt.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using Converters = Mobile.AndroidOS.ValueConverters;
using DryIoc;
using Fabric.Services;
using Fabric.ViewModels;
using ReactiveUI;
using Java.Interop;
using Mobile.Shared;

namespace Mobile.AndroidOS.Views
{
	[global::Android.Runtime.RegisterAttribute("mobile.androidos.views.PrivacyPolicyFragment")]
	public class PrivacyPolicyFragment : BaseDialogFragment<PrivacyPolicyViewModel>
	{
		public global::Android.Widget.TextView TitleText { get; private set; }

		public global::Android.Widget.TextView MessageText { get; private set; }

		public global::Android.Widget.ProgressBar ProgressBar { get; private set; }

		public global::Android.Widget.Button ViewButton { get; private set; }

		public global::Android.Widget.Button AcceptButton { get; private set; }

		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			// Passing the container with attachToRoot false gives the root its layout parameters
			// without attaching it; the view is returned to the base class instead.
			var view = inflater.Inflate(Resource.Layout.PrivacyPolicyFragment, container, false);
			// FindViewById returns null when the id is absent from this layout, and a binding
			// below that targets the widget would then fail.
			TitleText = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.TitleText);
			MessageText = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.MessageText);
			ProgressBar = view.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.ProgressBar);
			ViewButton = view.FindViewById<global::Android.Widget.Button>(Resource.Id.ViewButton);
			AcceptButton = view.FindViewById<global::Android.Widget.Button>(Resource.Id.AcceptButton);
			
			// The bindings are made inside CreateView, so they are set up again each time the view
			// is created and need ViewModel to be set by then.
			B(this.OneWayBind(ViewModel, vm => vm.TitleText, v => v.TitleText.Text));
			B(this.OneWayBind(ViewModel, vm => vm.MessageText, v => v.MessageText.Text));
			B(this.OneWayBind(ViewModel, vm => vm.ViewButtonText, v => v.ViewButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.AcceptButtonText, v => v.AcceptButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ProgressBar.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			// Loading turns the two converters the other way: the progress bar shows while
			// IsLoading is true, and the title, message and both buttons are hidden until it turns
			// false.
			B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.TitleText.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));
			B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.MessageText.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));
			B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ViewButton.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));
			B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.AcceptButton.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));
			
			// Tapping either button only runs the bound command, so what viewing or accepting does
			// is decided in the view model.
			B(this.BindCommand(ViewModel, vm => vm.ViewCommand, v => v.ViewButton));
			B(this.BindCommand(ViewModel, vm => vm.AcceptCommand, v => v.AcceptButton));

			return view;
		}

		/// <summary>
		/// A static method exported to Java so Android code can ask whether to show the dialog
		/// before creating it; it reads the services straight from the container because there is
		/// no fragment instance yet.
		/// </summary>
		[Export("shouldPrompt")]
		public static bool ShouldPrompt(string currentVersion, string remoteAcceptedVersion)
		{
			// Both services are resolved on every call; DryIoc throws if either type is not
			// registered.
			var sessionService = Ioc.Container.Resolve<ISessionService>();
			var connectivityService = Ioc.Container.Resolve<IConnectivityService>();

			// The decision rests wholly on the view model's static rule.
			return PrivacyPolicyViewModel.ShouldShowPrivacyPolicy(sessionService, connectivityService,
				currentVersion, remoteAcceptedVersion);
		}
	}
}
