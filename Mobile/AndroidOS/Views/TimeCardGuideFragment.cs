/*
 * Shows a guide as a dialog with up to four page layouts, a title and one button. All text, page
 * visibility and the button command come from one-way bindings to the view model, set up while the
 * view is created. The view model already exists at that point because the base class builds it in
 * OnCreate.
 */
using System.Reactive.Disposables;
using Android.OS;
using Android.Views;
using Fabric.Services;
using Fabric.ViewModels;
using ReactiveUI;
using Converters = Mobile.AndroidOS.ValueConverters;
using Task = System.Threading.Tasks.Task;


namespace Mobile.AndroidOS.Views
{
	/// <summary>
	/// Registers the class under this Java name so Android code can create it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute("mobile.androidos.views.TimeCardGuideFragment")]
	public class TimeCardGuideFragment : BaseDialogFragment<TimeCardGuideViewModel>
	{
		public global::Android.Widget.Button Button { get; private set; }

		public global::Android.Widget.TextView FeatureTitleTextView { get; private set; }

		public global::Android.Widget.TextView Page1TextView { get; private set; }

		public global::Android.Widget.TextView Page2TextView { get; private set; }

		public global::Android.Widget.TextView Page3TextView { get; private set; }

		public global::Android.Widget.TextView Page4TextView { get; private set; }

		public global::Android.Widget.RelativeLayout Page1Layout { get; private set; }

		public global::Android.Widget.RelativeLayout Page2Layout { get; private set; }

		public global::Android.Widget.RelativeLayout Page3Layout { get; private set; }

		public global::Android.Widget.RelativeLayout Page4Layout { get; private set; }

		/// <summary>
		/// Each call inflates a fresh view and finds its widgets again, so the bindings below
		/// always refer to the current widgets.
		/// </summary>
		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			var view = inflater.Inflate(Resource.Layout.TimeCardGuideFragment, container, false);
			Button = view.FindViewById<global::Android.Widget.Button>(Resource.Id.Button);
			FeatureTitleTextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.FeatureTitleTextView);
			Page1TextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.Page1TextView);
			Page2TextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.Page2TextView);
			Page3TextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.Page3TextView);
			Page4TextView = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.Page4TextView);
			Page1Layout = view.FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.Page1Layout);
			Page2Layout = view.FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.Page2Layout);
			Page3Layout = view.FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.Page3Layout);
			Page4Layout = view.FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.Page4Layout);
			
			// Each binding goes through B, so the base class disposes it in OnDestroyView, and a
			// recreated view gets a new set from this method.
			B(this.OneWayBind(ViewModel, vm => vm.FeatureTitleText, v => v.FeatureTitleTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.Page1Text, v => v.Page1TextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.Page2Text, v => v.Page2TextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.Page3Text, v => v.Page3TextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.Page4Text, v => v.Page4TextView.Text));
			// Each page layout is built with a converter taking Gone and Visible, so the page
			// layouts follow the IsPage flags. Which page shows is decided only by the view model.
			B(this.OneWayBind(ViewModel, vm => vm.IsPage1Visible, v => v.Page1Layout.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			B(this.OneWayBind(ViewModel, vm => vm.IsPage2Visible, v => v.Page2Layout.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			B(this.OneWayBind(ViewModel, vm => vm.IsPage3Visible, v => v.Page3Layout.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			B(this.OneWayBind(ViewModel, vm => vm.IsPage4Visible, v => v.Page4Layout.Visibility, null, new Converters.BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			B(this.OneWayBind(ViewModel, vm => vm.ButtonText, v => v.Button.Text));
			
			// The one button runs ButtonTapCommand, so the view model decides what a tap does on
			// each page.
			B(this.BindCommand(ViewModel, vm => vm.ButtonTapCommand, v => v.Button));

			return view;
		}
	}
}
