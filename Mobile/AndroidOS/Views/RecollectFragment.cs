/*
 * Shows a single recollect screen backed by a RecollectViewModel: a collect message, battery text,
 * a recollect button, an optional details button and a spinner for choosing a date range.
 * CreateView stores the widgets, and Bind wires texts and commands one-way from the view model.
 * The spinner and the view model's SelectedRange are kept in step by hand, with a subscription
 * driving the spinner and an ItemSelected handler driving the view model.
 */
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Java.Interop;

using ReactiveUI;
using Mobile.AndroidOS.ValueConverters;
using Fabric.Model;
using Fabric.ViewModels;

using System;
using System.Linq;

namespace Mobile.AndroidOS.Views
{
	/// <summary>
	/// Register sets the Java class name for this fragment.
	/// </summary>
	[Register("mobile.androidos.views.RecollectFragment")]
	public class RecollectFragment : BaseFragment<RecollectViewModel>
	{
		TextView MessageTextView { get; set; }
		TextView BatteryTextView { get; set; }
		Button RecollectButton { get; set; }
		Button DetailsButton { get; set; }
		Spinner DateRangeSpinner { get; set; }
		TextView RecollectMessageTextView { get; set; }

		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			// Inflated without attaching to the container, so the returned view is attached by the
			// caller.
			View view = inflater.Inflate(Resource.Layout.RecollectFragment, container, false);

			MessageTextView = view.FindViewById<TextView>(Resource.Id.MessageTextView);
			BatteryTextView = view.FindViewById<TextView>(Resource.Id.BatteryTextView);
			RecollectButton = view.FindViewById<Button>(Resource.Id.RecollectButton);
			DetailsButton = view.FindViewById<Button>(Resource.Id.DetailsButton);

			DateRangeSpinner = view.FindViewById<Spinner>(Resource.Id.DateRangeSpinner);

			RecollectMessageTextView = view.FindViewById<TextView>(Resource.Id.RecollectMessageTextView);

			return view;
		}
		protected override void Bind()
		{
			base.Bind();

			B(this.OneWayBind(ViewModel, vm => vm.RecollectButtonText, v => v.RecollectButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.DetailsButtonText, v => v.DetailsButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.RecollectMessageText, v => v.RecollectMessageTextView.Text));

			B(this.OneWayBind(ViewModel, vm => vm.CollectMessage, v => v.MessageTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.BatteryMessage, v => v.BatteryTextView.Text));

			// IsDetailsVisible drives the details button's visibility, and no converter is passed
			// here.
			B(this.OneWayBind(ViewModel, vm => vm.IsDetailsVisible, v => v.DetailsButton.Visibility));

			B(this.BindCommand(ViewModel, vm => vm.RecollectCommand, v => v.RecollectButton));
			B(this.BindCommand(ViewModel, vm => vm.DetailsCommand, v => v.DetailsButton));

			// ToArray takes the range choices as they are at bind time. Spinner positions index
			// into this array. The adapter is set first, since setting it resets the selection.
			ArrayAdapter<string> dataAdapter = new ArrayAdapter<string>(this.Context, Android.Resource.Layout.SimpleSpinnerItem, Android.Resource.Id.Text1, ViewModel.RangeChoices.ToArray());
			dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			DateRangeSpinner.Adapter = dataAdapter;

			// Selection
			B(ViewModel.WhenAnyValue(x => x.SelectedRange).Subscribe((obj) =>
			{
				DateRangeSpinner.SetSelection(ViewModel.SelectedRange);
			}));

			// Writes the picked position back, so choosing the third entry sets SelectedRange to
			// 2.
			DateRangeSpinner.ItemSelected += (sender, e) =>
			{
				ViewModel.SelectedRange = e.Position;
			};
		}
		/// <summary>
		/// Exported to Java under these names. Each override only defers to the base.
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
