/*
 * Drives a PIN sign-in screen. CreateView inflates the keypad layout and looks up each button and
 * text view, and Bind connects them to SignInViewModel. The PIN text and the visibility of the
 * hint, error panel and job clock button flow one way from the view model to the views, while
 * every button press is sent to a view model command. ShowError is exported to Java so the error
 * command can be triggered from the Java side.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using System.Reactive.Linq;
using Fabric.ViewModels;
using ReactiveUI;
using Fabric.Services;
using Mobile.AndroidOS;

namespace Mobile.AndroidOS.Views
{
	[Register("mobile.androidos.views.SignInFragment")]
	public class SignInFragment : BaseFragment<SignInViewModel>, ISignInFragment
	{
		Button Button1 { get; set; }
		Button Button2 { get; set; }
		Button Button3 { get; set; }
		Button Button4 { get; set; }
		Button Button5 { get; set; }
		Button Button6 { get; set; }
		Button Button7 { get; set; }
		Button Button8 { get; set; }
		Button Button9 { get; set; }
		Button Button0 { get; set; }
		Button JobClockButton { get; set; }
		ImageButton HelpImageButton { get; set; }
		ImageButton ClearImageButton { get; set; }
		ImageButton SignInImageButton { get; set; }
		TextView PinTextView { get; set; }
		TextView HintTextView { get; set; }
		LinearLayout ErrorLayout { get; set; }

		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			var view = inflater.Inflate(Resource.Layout.SignInFragment, container, false);

			// Every control is looked up here and Bind reads these properties, so a view missing
			// from the layout leaves its property null.
			Button1 = view.FindViewById<Button>(Resource.Id.Button1);
			Button2 = view.FindViewById<Button>(Resource.Id.Button2);
			Button3 = view.FindViewById<Button>(Resource.Id.Button3);
			Button4 = view.FindViewById<Button>(Resource.Id.Button4);
			Button5 = view.FindViewById<Button>(Resource.Id.Button5);
			Button6 = view.FindViewById<Button>(Resource.Id.Button6);
			Button7 = view.FindViewById<Button>(Resource.Id.Button7);
			Button8 = view.FindViewById<Button>(Resource.Id.Button8);
			Button9 = view.FindViewById<Button>(Resource.Id.Button9);
			Button0 = view.FindViewById<Button>(Resource.Id.Button0);
			JobClockButton = view.FindViewById<Button>(Resource.Id.JobClockButton);
			HelpImageButton = view.FindViewById<ImageButton>(Resource.Id.HelpImageButton);
			ClearImageButton = view.FindViewById<ImageButton>(Resource.Id.ClearImageButton);
			SignInImageButton = view.FindViewById<ImageButton>(Resource.Id.SignInImageButton);
			PinTextView = view.FindViewById<TextView>(Resource.Id.PinTextView);
			HintTextView = view.FindViewById<TextView>(Resource.Id.HintTextView);
			ErrorLayout = view.FindViewById<LinearLayout>(Resource.Id.ErrorLayout);

			return view;
		}

		protected override void Bind()
		{
			base.Bind();

			B(this.OneWayBind(ViewModel, viewModel => viewModel.PinText, view => view.PinTextView.Text));
			// These bind view model values directly to Visibility properties, so the binding must
			// be able to convert each value to a ViewStates value.
			B(this.OneWayBind(ViewModel, viewModel => viewModel.IsHintVisible, view => view.HintTextView.Visibility));
			B(this.OneWayBind(ViewModel, viewModel => viewModel.IsErrorVisible, view => view.ErrorLayout.Visibility));

			B(this.OneWayBind(ViewModel, viewModel => viewModel.IsJobClockButtonVisible, view => view.JobClockButton.Visibility));

			B(this.BindCommand(ViewModel, viewModel => viewModel.ShowHelpCommand, view => view.HelpImageButton));
			B(this.BindCommand(ViewModel, viewModel => viewModel.SignInCommand, view => view.SignInImageButton));
			B(this.BindCommand(ViewModel, viewModel => viewModel.ClearCommand, view => view.ClearImageButton));
			B(this.BindCommand(ViewModel, viewModel => viewModel.ShowJobClockCommand, view => view.JobClockButton));

			// All ten digit buttons share AddDigitCommand, and Observable.Return gives each button
			// a fixed parameter; for example, pressing Button7 runs the command with the string
			// "7".
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button0, Observable.Return("0")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button1, Observable.Return("1")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button2, Observable.Return("2")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button3, Observable.Return("3")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button4, Observable.Return("4")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button5, Observable.Return("5")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button6, Observable.Return("6")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button7, Observable.Return("7")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button8, Observable.Return("8")));
			B(this.BindCommand(ViewModel, vm => vm.AddDigitCommand, v => v.Button9, Observable.Return("9")));
		}

		protected override void Unbind()
		{
			// Only the base unbinding is needed here, because this fragment subscribes to no
			// events of its own.
			base.Unbind();
		}

		/// <summary>
		/// Exported so Java code can call these by the given names; each one forwards to the base
		/// implementation.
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

		[Export("showError")]
		public void ShowError()
		{
			// Runs ShowErrorCommand with a null parameter; any change it makes to IsErrorVisible
			// reaches ErrorLayout through the binding set up in Bind.
			ViewModel.ShowErrorCommand.Execute(null);
		}
	}
}
