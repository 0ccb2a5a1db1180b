/*
 * Shows a shift location's name, address lines and a directions button, and switches between the
 * address block, a no-address label and a partial-address warning. CreateView inflates the layout,
 * stores each control in a property and sets its first visibility straight from the view model.
 * Bind then adds one-way bindings and the directions command, so that later view model changes
 * keep the same controls in step. Bind's expressions read the properties that CreateView fills, so
 * those controls must exist first.
 */
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;

using Mobile.AndroidOS.ValueConverters;
using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
    public class ShiftDetailsFragment : BaseFragment<ShiftDetailsViewModel>
    {
        public TextView LocationNameTextView { get; private set; }
        public TextView LocationAddressLineTextView { get; private set; }
        public TextView LocationAddressCityStateZipCodeTextView { get; private set; }
        public TextView LocationsDirectionButton { get; private set; }
        public TextView NoAddressTextView { get; private set; }
        public LinearLayout AddressContainer { get; private set; }
        public TextView PartialAddressWarningTextView { get; private set; }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            // Passing false keeps the inflated view out of container; it is returned, and the
            // caller attaches it.
            var view = inflater.Inflate(Resource.Layout.ShiftDetailsFragment, container, false);

            LocationNameTextView = view.FindViewById<TextView>(Resource.Id.LocationNameTextView);
            LocationAddressLineTextView = view.FindViewById<TextView>(Resource.Id.LocationAddressLineTextView);
            LocationAddressCityStateZipCodeTextView = view.FindViewById<TextView>(Resource.Id.LocationAddressCityStateZipCodeTextView);
            LocationsDirectionButton = view.FindViewById<TextView>(Resource.Id.LocationDirectionsButton);
            NoAddressTextView = view.FindViewById<TextView>(Resource.Id.NoAddressTextView);
            AddressContainer = view.FindViewById<LinearLayout>(Resource.Id.AddressContainerLinearLayout);
            PartialAddressWarningTextView = view.FindViewById<TextView>(Resource.Id.PartialAddressWarningTextView);
            // Applies the view model's current state to the controls just found, before the
            // bindings keep them updated.
            SetControlsVisibility();

            return view;
        }

        /// <summary>
        /// An empty address hides the address block and shows the no-address label. The early
        /// return then skips the partial-address check, which only runs for a non-empty address.
        /// </summary>
        private void SetControlsVisibility()
        {
            if (ViewModel.IsAnEmptyLocationAddress)
            {
                AddressContainer.Visibility = ViewStates.Gone;
                NoAddressTextView.Visibility = ViewStates.Visible;
                NoAddressTextView.Text = ViewModel.NoAddressAvailableLabelText;
                return;
            }

            if (ViewModel.ShowPartialAddressWarning)
            {
                PartialAddressWarningTextView.Visibility = ViewStates.Visible;
                PartialAddressWarningTextView.Text = ViewModel.PartialAddressWarningMessage;
            }
        }

        protected override void Bind()
        {
            base.Bind();

            B(this.OneWayBind(ViewModel, vm => vm.LocationName, v => v.LocationNameTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.Address, v => v.LocationAddressLineTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.CityStateZip, v => v.LocationAddressCityStateZipCodeTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.GetDirectionsButtonText, v => v.LocationsDirectionButton.Text));
            // Clicking the directions text view runs GetDirectionsCommand, and the command's
            // availability follows the bound command.
            B(this.BindCommand(ViewModel, vm => vm.GetDirectionsCommand, v => v.LocationsDirectionButton));
            // This line and the next mirror SetControlsVisibility: the converter arguments are
            // reversed between them, so an empty address hides the container and shows the
            // no-address label.
            B(this.OneWayBind(ViewModel, vm => vm.IsAnEmptyLocationAddress, v => v.AddressContainer.Visibility, null, new BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));
            B(this.OneWayBind(ViewModel, vm => vm.IsAnEmptyLocationAddress, v => v.NoAddressTextView.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.NoAddressAvailableLabelText, v => v.NoAddressTextView.Text));
            // A true ShowPartialAddressWarning shows the warning, the same result
            // SetControlsVisibility sets up front.
            B(this.OneWayBind(ViewModel, vm => vm.ShowPartialAddressWarning, v => v.PartialAddressWarningTextView.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.PartialAddressWarningMessage, v => v.PartialAddressWarningTextView.Text));
        }
    }
}
