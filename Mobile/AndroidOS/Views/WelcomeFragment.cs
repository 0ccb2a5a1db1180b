/*
 * Presents a welcome screen with two choices. CreateView inflates the layout, finds the connect
 * and desktop buttons and tints the connect button, and Bind wires each button to its
 * WelcomeViewModel command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Java.Interop;

using Fabric.ViewModels;

using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
	[Register("mobile.androidos.views.WelcomeFragment")]
	public class WelcomeFragment : BaseFragment<WelcomeViewModel>
	{
		public Button ConnectButton { get; private set; }
		public Button DesktopButton { get; private set; }

		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			var view = inflater.Inflate(Resource.Layout.WelcomeFragment, container, false);

			ConnectButton = view.FindViewById<Button>(Resource.Id.ConnectButton);
			DesktopButton = view.FindViewById<Button>(Resource.Id.DesktopButton);

			// Only the connect button gets the primary colour tint, which is set in code on top of
			// the layout's styling.
			ViewCompat.SetBackgroundTintList(ConnectButton, (ContextCompat.GetColorStateList(this.Context, Resource.Color.primary)));

			return view;
		}

		protected override void Bind()
		{
			base.Bind();

			B(this.BindCommand(ViewModel, viewModel => viewModel.SetupConnectCommand, view => view.ConnectButton));
			B(this.BindCommand(ViewModel, viewModel => viewModel.SetupDesktopCommand, view => view.DesktopButton));
		}

		protected override void Unbind()
		{
			base.Unbind();
		}
		/// <summary>
		/// Exported under these names for Java callers; each one simply forwards to the base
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
	}
}
