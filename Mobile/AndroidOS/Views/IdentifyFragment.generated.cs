/*
 * Identify screen for a job clock. It shows a message, a battery line and two buttons whose labels
 * come from the view model, and the Assign button's visibility is bound to IsAssignVisible. Bind
 * links the buttons to IdentifyCommand and AssignCommand through ReactiveUI. Exported methods let
 * Java code read the job clock serial and write the message and assign visibility into the same
 * view-model properties that Bind maps onto the widgets.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Java.Interop;
using ReactiveUI;
using System;

namespace Mobile.AndroidOS.Views
{
	[global::Android.Runtime.Register("mobile.androidos.views.IdentifyFragment")]
	public class IdentifyFragment : BaseFragment<IdentifyViewModel>, IIdentifyFragment
	{
        TextView MessageTextView { get; set; }
        TextView BatteryTextView { get; set; }
        Button IdentifyButton { get; set; }
        Button AssignButton { get; set; }

		/// <summary>
		/// This only inflates the layout and caches the widgets; all of their text is set through
		/// Bind.
		/// </summary>
		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			var view = inflater.Inflate(Resource.Layout.IdentifyFragment, container, false);
			
			MessageTextView = view.FindViewById<TextView>(Resource.Id.MessageTextView);
			BatteryTextView = view.FindViewById<TextView>(Resource.Id.BatteryTextView);
			IdentifyButton = view.FindViewById<Button>(Resource.Id.IdentifyButton);
			AssignButton = view.FindViewById<Button>(Resource.Id.AssignButton);
            return view;
        }

		protected override void Bind()
		{
			base.Bind();

            B(this.OneWayBind(ViewModel, vm => vm.IdentityButtonText, v => v.IdentifyButton.Text));
            B(this.OneWayBind(ViewModel, vm => vm.AssignButonText, v => v.AssignButton.Text));
            B(this.OneWayBind(ViewModel, vm => vm.IdentifyMessage, v => v.MessageTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.BatteryMessage, v => v.BatteryTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.IsAssignVisible, v => v.AssignButton.Visibility));

            // BindCommand makes a click on each button execute the matching view-model command.
            B(this.BindCommand(ViewModel, vm => vm.IdentifyCommand, v => v.IdentifyButton));
            B(this.BindCommand(ViewModel, vm => vm.AssignCommand, v => v.AssignButton));

        }

        [global::Java.Interop.Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        [global::Java.Interop.Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            // The extras string is written to the console before the base handling runs.
            System.Console.WriteLine("screenDismissed extras: " + extras);
            base.ScreenDismissed(screen, extras);
        }

        [global::Java.Interop.Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }

        /// <summary>
        /// Export publishes this to Java as getJobClockSerial, which returns
        /// ViewModel.JobClockSerial unchanged.
        /// </summary>
        [Export("getJobClockSerial")]
        public string GetJobClockSerial()
        {
            return ViewModel.JobClockSerial;
        }

        /// <summary>
        /// Java callers change the screen by writing view-model properties, not widgets, so the
        /// message and the assign visibility stay driven by the bindings.
        /// </summary>
        [Export("setIdentifyMessage")]
        public void SetIdentifyMessage(string message)
        {
            ViewModel.IdentifyMessage = message;
        }

        [Export("setIsAssignVisible")]
        public void SetIsAssignVisible(bool isVisible)
        {
            ViewModel.IsAssignVisible = isVisible;
        }
    }
}
