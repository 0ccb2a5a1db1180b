/*
 * Shows a four-step flow of Identify, Assign, Verify and Confirm panels, each a LinearLayout whose
 * visibility, texts and button commands come from a MoveViewModel. CreateView inflates the layout
 * and stores each widget in a property. Bind then ties those properties to view-model values and
 * commands, so the widgets must be found before Bind reads them. The view only displays state and
 * forwards taps, and the view model's visibility flags decide which panel is on screen. Several
 * methods carry Export names so Java code can call them.
 */
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using Java.Interop;

using ReactiveUI;
using Mobile.AndroidOS.ValueConverters;
using Fabric.Model;
using Fabric.ViewModels;

namespace Mobile.AndroidOS.Views
{
	/// <summary>
	/// Register gives the class the Java name that Android-side code uses to refer to it.
	/// </summary>
	[Register("mobile.androidos.views.MoveFragment")]
	public class MoveFragment : BaseFragment<MoveViewModel>, IMoveFragment
	{
		/// <summary>
		/// Widgets of the Identify step. Each stays unset until CreateView finds it in the inflated
		/// layout.
		/// </summary>
		LinearLayout IdentifyLayout { get; set; }
		Button IdentifyButton { get; set; }
		Button IdentifyCancelButton { get; set; }
		Button IdentifyNextButton { get; set; }
		TextView IdentifyMessageTextView { get; set; }
		TextView IdentifyBatteryTextView { get; set; }

		/// <summary>
		/// Widgets of the Assign step, found in CreateView like the others.
		/// </summary>
		LinearLayout AssignLayout { get; set;}
		Button AssignButton { get; set; }
		Button AssignBackButton { get; set; }
		Button AssignNextButton { get; set; }
		TextView AssignMessageTextView { get; set; }

		/// <summary>
		/// Widgets of the Verify step. Its date, time and message texts follow below.
		/// </summary>
		LinearLayout VerifyLayout { get; set; }
		Button VerifyBackButton { get; set; }
		Button VerifyNextButton { get; set; }

		TextView VerifyDateTextView { get; set; }
		TextView VerifyTimeTextView { get; set; }
		TextView VerifyMessageTextView { get; set; }

		/// <summary>
		/// Widgets of the final Confirm step.
		/// </summary>
		LinearLayout ConfirmLayout { get; set; }
		TextView ConfirmMessageTextView { get; set; }
		Button ConfirmDoneButton { get; set; }

		/// <summary>
		/// One heading per step, with texts supplied by the view model.
		/// </summary>
		TextView StepOneTextView { get; set; }
		TextView StepTwoTextView { get; set; }
		TextView StepThreeTextView { get; set; }
		TextView StepFourTextView { get; set; }

		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			// Inflates with attachToRoot false, so the container only supplies layout parameters
			// and the returned view is attached by the caller.
			View view = inflater.Inflate(Resource.Layout.MoveFragment, container, false);
		
			// FindViewById returns null for an id that the layout lacks, which would leave the
			// matching property null.
			IdentifyLayout = view.FindViewById<LinearLayout>(Resource.Id.IdentifyLayout);
			IdentifyButton = view.FindViewById<Button>(Resource.Id.IdentifyButton);
			IdentifyCancelButton = view.FindViewById<Button>(Resource.Id.IdentifyCancelButton);
			IdentifyNextButton = view.FindViewById<Button>(Resource.Id.IdentifyNextButton);
			IdentifyMessageTextView = view.FindViewById<TextView>(Resource.Id.IdentifyMessageTextView);
			IdentifyBatteryTextView = view.FindViewById<TextView>(Resource.Id.IdentifyBatteryTextView);

			AssignLayout = view.FindViewById<LinearLayout>(Resource.Id.AssignLayout);
			AssignButton = view.FindViewById<Button>(Resource.Id.AssignButton);
			AssignMessageTextView = view.FindViewById<TextView>(Resource.Id.AssignMessageTextView);
			AssignBackButton = view.FindViewById<Button>(Resource.Id.AssignBackButton);
			AssignNextButton = view.FindViewById<Button>(Resource.Id.AssignNextButton);

			VerifyLayout = view.FindViewById<LinearLayout>(Resource.Id.VerifyLayout);
			VerifyDateTextView = view.FindViewById<TextView>(Resource.Id.VerifyDateTextView);
			VerifyTimeTextView = view.FindViewById<TextView>(Resource.Id.VerifyTimeTextView);
			VerifyMessageTextView = view.FindViewById<TextView>(Resource.Id.VerifyMessageTextView);
			VerifyBackButton = view.FindViewById<Button>(Resource.Id.VerifyBackButton);
			VerifyNextButton = view.FindViewById<Button>(Resource.Id.VerifyNextButton);

			ConfirmLayout = view.FindViewById<LinearLayout>(Resource.Id.ConfirmLayout);
			ConfirmMessageTextView = view.FindViewById<TextView>(Resource.Id.ConfirmMessageTextView);
			ConfirmDoneButton = view.FindViewById<Button>(Resource.Id.ConfirmDoneButton);

			StepOneTextView = view.FindViewById<TextView>(Resource.Id.StepOneTextView);
			StepTwoTextView = view.FindViewById<TextView>(Resource.Id.StepTwoTextView);
			StepThreeTextView = view.FindViewById<TextView>(Resource.Id.StepThreeTextView);
			StepFourTextView = view.FindViewById<TextView>(Resource.Id.StepFourTextView);

			return view;
		}
		protected override void Bind()
		{
			// Runs the base binding first, then adds this screen's bindings, each result passed to
			// B.
			base.Bind();

			// Button captions are one-way: the view model sets them and the view never writes them
			// back.
			B(this.OneWayBind(ViewModel, vm => vm.IdentifyButtonText, v => v.IdentifyButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.IdentifyCancelButtonText, v => v.IdentifyCancelButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.IdentifyNextButtonText, v => v.IdentifyNextButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.AssignButtonText, v => v.AssignButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.AssignBackButtonText, v => v.AssignBackButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.AssignNextButtonText, v => v.AssignNextButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.VerifyBackButtonText, v => v.VerifyBackButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.VerifyNextButtonText, v => v.VerifyNextButton.Text));
			B(this.OneWayBind(ViewModel, vm => vm.ConfirmDoneButtonText, v => v.ConfirmDoneButton.Text));

			B(this.OneWayBind(ViewModel, vm => vm.StepOneText, v => v.StepOneTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.StepTwoText, v => v.StepTwoTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.StepThreeText, v => v.StepThreeTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.StepFourText, v => v.StepFourTextView.Text));

			// The converter is built from Gone and Visible, so the panel is either shown or
			// removed from the layout without taking space. The same pattern repeats for all four
			// panels.
			B(this.OneWayBind(ViewModel, vm => vm.IsIdentifyVisible, v => v.IdentifyLayout.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));

			B(this.OneWayBind(ViewModel, vm => vm.IdentifyMessage, v => v.IdentifyMessageTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.IdentifyBatteryMessage, v => v.IdentifyBatteryTextView.Text));
			// BindCommand runs the command when the button is tapped, and ReactiveUI also enables
			// the button only while the command can execute.
			B(this.BindCommand(ViewModel, vm => vm.IdentifyCommand, v => v.IdentifyButton));
			B(this.BindCommand(ViewModel, vm => vm.IdentifyCancelCommand, v => v.IdentifyCancelButton));
			B(this.BindCommand(ViewModel, vm => vm.IdentifyNextCommand, v => v.IdentifyNextButton));

			B(this.OneWayBind(ViewModel, vm => vm.IsAssignVisible, v => v.AssignLayout.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			B(this.OneWayBind(ViewModel, vm => vm.AssignMessage, v => v.AssignMessageTextView.Text));
			B(this.BindCommand(ViewModel, vm => vm.AssignCommand, v => v.AssignButton));
			B(this.BindCommand(ViewModel, vm => vm.AssignBackCommand, v => v.AssignBackButton));
			B(this.BindCommand(ViewModel, vm => vm.AssignNextCommand, v => v.AssignNextButton));

			B(this.OneWayBind(ViewModel, vm => vm.IsVerifyVisible, v => v.VerifyLayout.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			// Date and time are display-only. The Verify panel in this view has no input widgets
			// for them.
			B(this.OneWayBind(ViewModel, vm => vm.VerifyDate, v => v.VerifyDateTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.VerifyTime, v => v.VerifyTimeTextView.Text));
			B(this.OneWayBind(ViewModel, vm => vm.VerifyMessage, v => v.VerifyMessageTextView.Text));
			B(this.BindCommand(ViewModel, vm => vm.VerifyBackCommand, v => v.VerifyBackButton));
			B(this.BindCommand(ViewModel, vm => vm.VerifyNextCommand, v => v.VerifyNextButton));

			B(this.OneWayBind(ViewModel, vm => vm.IsConfirmVisible, v => v.ConfirmLayout.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
			B(this.OneWayBind(ViewModel, vm => vm.ConfirmMessage, v => v.ConfirmMessageTextView.Text));
			B(this.BindCommand(ViewModel, vm => vm.ConfirmDoneCommand, v => v.ConfirmDoneButton));
		}
		/// <summary>
		/// Export publishes this override to Java under the given name. The body only defers to the
		/// base.
		/// </summary>
		[Export("viewModelId")]
		public override string ViewModelId()
		{
			return base.ViewModelId();
		}
		/// <summary>
		/// Exported so Java code can report a dismissed screen and its extras. Handling is left to
		/// the base.
		/// </summary>
		[Export("screenDismissed")]
		public override void ScreenDismissed(string screen, string extras)
		{
			base.ScreenDismissed(screen, extras);
		}
		/// <summary>
		/// Exported for Java back-press handling. The base's return value is passed through
		/// unchanged.
		/// </summary>
		[Export("backPressed")]
		public override bool BackPressed()
		{
			return base.BackPressed();
		}

		// Move only
		[Export("setConfirmMessage")]
		public void SetConfirmMessage(string message)
		{
			// Setting the property updates ConfirmMessageTextView through the one-way binding made
			// in Bind, instead of writing the widget text directly.
			ViewModel.ConfirmMessage = message;
		}
	}
}
