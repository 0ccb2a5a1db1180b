/*
 * Shows a settings screen where the user picks one of twenty API environment buttons and one of
 * six identity server buttons, and edits the matching service URLs. CreateView inflates the layout
 * and stores each widget in a property. Bind then wires those properties to the
 * CloudSettingsViewModel, so it depends on CreateView having run first. Each button tap sends a
 * fixed integer index to a view model command, and the view model's selected index drives each
 * button's background through a converter. Three URL fields are bound both ways, the company id is
 * shown read-only, and the action bar home item executes the view model's dismiss command.
 */
using Mobile.AndroidOS.ValueConverters;
using ReactiveUI;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content;
using System.Reactive.Linq;
using Android.Support.V4.App;
using Android.Graphics.Drawables;
using Android.Graphics;
using Fabric.ViewModels;
using Android.App;
using Mobile.AndroidOS.Utils;

namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// Registers the class with the Android runtime under this fixed Java name, so Java-side code
    /// and layouts can refer to it by that name instead of a generated one.
    /// </summary>
    [Android.Runtime.Register("mobile.androidos.views.CloudSettingsFragment")]
    public class CloudSettingsFragment : BaseFragment<CloudSettingsViewModel>
    {
        /// <summary>
        /// Static, so one instance is shared by every fragment and handed to every button's
        /// converter; 225 on each RGB channel gives a light grey, used as the background of the
        /// chosen button.
        /// </summary>
        public static ColorDrawable SelectedOptionColor = new ColorDrawable(new Color(225, 225, 225));
        /// <summary>
        /// Pure white, 255 on each channel, passed to each converter as the background for buttons
        /// that are not chosen.
        /// </summary>
        public static ColorDrawable UnselectedOptionColor = new ColorDrawable(new Color(255, 255, 255));
        
        /// <summary>
        /// Widgets are exposed as properties because the ReactiveUI binding expressions in Bind
        /// select them by property, e.g. v =&gt; v.ProductionButton. The private setter keeps
        /// assignment inside this class, where CreateView does it.
        /// </summary>
        public Button ProductionButton { get; private set; }
        public Button StagingButton { get; private set; }
        public Button QA1Button { get; private set; }
        public Button QA2Button { get; private set; }
        public Button QA3Button { get; private set; }
        public Button QA4Button { get; private set; }
        public Button QA5Button { get; private set; }
        public Button QA6Button { get; private set; }
        public Button QA7Button { get; private set; }
        public Button QA8Button { get; private set; }
        public Button QA9Button { get; private set; }
        public Button QA10Button { get; private set; }
        public Button QA11Button { get; private set; }
        public Button QA12Button { get; private set; }
        public Button QA13Button { get; private set; }
        public Button QA14Button { get; private set; }
        public Button QA15Button { get; private set; }
        public Button QA16Button { get; private set; }
        public Button QA17Button { get; private set; }

        /// <summary>
        /// A second, independent group: its taps go to IdentityServerEnvIndexChangedCommand and its
        /// highlight follows IdentityServerSelectedIndex, so choosing an identity server does not
        /// go through the API selection.
        /// </summary>
        public Button IdentityServerProductionButton { get; private set; }
        public Button IdentityServerStagingButton { get; private set; }
        public Button IdentityServerQA1Button { get; private set; }
        public Button IdentityServerQA2Button { get; private set; }
        public Button IdentityServerQA3Button { get; private set; }
        public Button IdentityServerOtherButton { get; private set; }


        /// <summary>
        /// CustomButton belongs to the API group and sends index 19, even though it is declared
        /// apart from the QA buttons.
        /// </summary>
        public Button CustomButton { get; private set; }
        /// <summary>
        /// Their Text is bound both ways in Bind, and their Enabled state is bound one way from the
        /// view model's editability flags.
        /// </summary>
        public EditText ConnectApiUrlEditText { get; private set; }
        public EditText CloudServiceUrlEditText { get; private set; }
        public EditText IdentityServerUrlEdit { get; private set; }
        /// <summary>
        /// Display only: its text flows from CloudServiceCompanyId to the view and never back.
        /// </summary>
        public TextView CompanyIdTextView { get; private set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this flag Android does not route action bar item clicks to
            // OnOptionsItemSelected, so the home item would never reach the dismiss command.
            this.HasOptionsMenu = true;
            // Keeps the soft keyboard hidden when the screen opens, even though the layout holds
            // several edit texts. The mode is set on the host activity's window, so it applies to
            // that whole window and not just this fragment.
            this.Activity.Window.SetSoftInputMode(SoftInput.StateHidden);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The pattern match both checks the host type and captures it. Hosts that are not an
            // AppCompatActivity get no close button set up.
            if (context is AppCompatActivity activity)
            {
                activity.SupportActionBar.ShowCloseButton(this.Resources);
            }
        }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            // attachToRoot is false, so the inflated tree is returned without a parent and the
            // fragment machinery adds it to the container itself.
            var view = inflater.Inflate(Resource.Layout.CloudSettingsFragment, container, false);

            // Each lookup is by resource id within the inflated layout. FindViewById returns null
            // for an id the layout lacks, and a null property would break the bindings that reach
            // through it, such as ProductionButton.Background.
            this.ProductionButton = view.FindViewById<Button>(Resource.Id.ProductionButton);
            this.StagingButton = view.FindViewById<Button>(Resource.Id.StagingButton);
            this.QA1Button = view.FindViewById<Button>(Resource.Id.QA1Button);
            this.QA2Button = view.FindViewById<Button>(Resource.Id.QA2Button);
            this.QA3Button = view.FindViewById<Button>(Resource.Id.QA3Button);
            this.QA4Button = view.FindViewById<Button>(Resource.Id.QA4Button);
            this.QA5Button = view.FindViewById<Button>(Resource.Id.QA5Button);
            this.QA6Button = view.FindViewById<Button>(Resource.Id.QA6Button);
            this.QA7Button = view.FindViewById<Button>(Resource.Id.QA7Button);
            this.QA8Button = view.FindViewById<Button>(Resource.Id.QA8Button);
            this.QA9Button = view.FindViewById<Button>(Resource.Id.QA9Button);
            this.QA10Button = view.FindViewById<Button>(Resource.Id.QA10Button);
            this.QA11Button = view.FindViewById<Button>(Resource.Id.QA11Button);
            this.QA12Button = view.FindViewById<Button>(Resource.Id.QA12Button);
            this.QA13Button = view.FindViewById<Button>(Resource.Id.QA13Button);
            this.QA14Button = view.FindViewById<Button>(Resource.Id.QA14Button);
            this.QA15Button = view.FindViewById<Button>(Resource.Id.QA15Button);
            this.QA16Button = view.FindViewById<Button>(Resource.Id.QA16Button);
            this.QA17Button = view.FindViewById<Button>(Resource.Id.QA17Button);
            this.CustomButton = view.FindViewById<Button>(Resource.Id.CustomButton);
            
            // The property names differ from the resource ids (ConnectApiUrlEdit, CompanyIdLabel),
            // so a renamed layout id must be changed here, not in Bind.
            this.ConnectApiUrlEditText = view.FindViewById<EditText>(Resource.Id.ConnectApiUrlEdit);
            this.CloudServiceUrlEditText = view.FindViewById<EditText>(Resource.Id.CloudServiceUrlEdit);
            this.CompanyIdTextView = view.FindViewById<TextView>(Resource.Id.CompanyIdLabel);

            this.IdentityServerProductionButton = view.FindViewById<Button>(Resource.Id.IdentityServerProductionButton);
            this.IdentityServerStagingButton = view.FindViewById<Button>(Resource.Id.IdentityServerStagingButton);
            this.IdentityServerQA1Button = view.FindViewById<Button>(Resource.Id.IdentityServerQA1Button);
            this.IdentityServerQA2Button = view.FindViewById<Button>(Resource.Id.IdentityServerQA2Button);
            this.IdentityServerQA3Button = view.FindViewById<Button>(Resource.Id.IdentityServerQA3Button);
            this.IdentityServerOtherButton = view.FindViewById<Button>(Resource.Id.IdentityServerOtherButton);
            this.IdentityServerUrlEdit = view.FindViewById<EditText>(Resource.Id.IdentityServerUrlEdit);

            return view;
        }

        /// <summary>
        /// Requires CreateView to have filled the widget properties, since every expression below
        /// dereferences them. The bindings fall into three kinds: command bindings that send a
        /// constant index per button, one-way background bindings that highlight the chosen button,
        /// and text and enabled-state bindings for the URL fields. Each binding result is passed to
        /// B.
        /// </summary>
        protected override void Bind()
        {
            base.Bind();

            // Observable.Return emits one constant, which BindCommand supplies as the command
            // parameter on each tap. ProductionButton sends 0 and StagingButton 1, while QA1
            // through QA17 send 2 through 18, so QA n sends n + 1 (QA3Button sends 4). These
            // numbers are what the view model receives, so changing one changes which environment
            // that button selects.
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.ProductionButton,
                Observable.Return(0)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.StagingButton,
                Observable.Return(1)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA1Button,
                Observable.Return(2)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA2Button,
                Observable.Return(3)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA3Button,
                Observable.Return(4)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA4Button,
                Observable.Return(5)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA5Button,
                Observable.Return(6)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA6Button,
                Observable.Return(7)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA7Button,
                Observable.Return(8)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA8Button,
                Observable.Return(9)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA9Button,
                Observable.Return(10)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA10Button,
                Observable.Return(11)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA11Button,
                Observable.Return(12)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA12Button,
                Observable.Return(13)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA13Button,
                Observable.Return(14)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA14Button,
                Observable.Return(15)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA15Button,
                Observable.Return(16)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA16Button,
                Observable.Return(17)));

            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.QA17Button,
                Observable.Return(18)));
            

            // CustomButton closes the API range with 19, and its highlight binding below is built
            // with the same value.
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IndexChangedCommand,
                v => v.CustomButton,
                Observable.Return(19)));

            // Identity server indices continue the numbering at 20 instead of restarting at 0:
            // Production 20, Staging 21, QA1 to QA3 22 to 24, Other 25, all sent to
            // IdentityServerEnvIndexChangedCommand. The view model therefore receives values from
            // 20 to 25 from this group.
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IdentityServerEnvIndexChangedCommand,
                v => v.IdentityServerProductionButton,
                Observable.Return(20)));
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IdentityServerEnvIndexChangedCommand,
                v => v.IdentityServerStagingButton,
                Observable.Return(21)));
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IdentityServerEnvIndexChangedCommand,
                v => v.IdentityServerQA1Button,
                Observable.Return(22)));
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IdentityServerEnvIndexChangedCommand,
                v => v.IdentityServerQA2Button,
                Observable.Return(23)));
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IdentityServerEnvIndexChangedCommand,
                v => v.IdentityServerQA3Button,
                Observable.Return(24)));
            this.B(this.BindCommand(this.ViewModel,
                vm => vm.IdentityServerEnvIndexChangedCommand,
                v => v.IdentityServerOtherButton,
                Observable.Return(25)));

            // Each API button gets its own converter, built with that button's index and the two
            // shared drawables, and every one of them watches the same SelectedApiIndex. The index
            // given to each converter equals the value its button sends above, e.g. QA5Button
            // sends 6 and its converter is built with 6. A tap and the highlight on the same
            // button stay paired only while these two numbers agree.
            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.ProductionButton.Background,
                null, new EqualityToDrawableConverter(0, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.StagingButton.Background,
                null, new EqualityToDrawableConverter(1, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA1Button.Background,
                null, new EqualityToDrawableConverter(2, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA2Button.Background,
                null, new EqualityToDrawableConverter(3, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA3Button.Background,
                null, new EqualityToDrawableConverter(4, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA4Button.Background,
                null, new EqualityToDrawableConverter(5, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA5Button.Background,
                null, new EqualityToDrawableConverter(6, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA6Button.Background,
                null, new EqualityToDrawableConverter(7, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA7Button.Background,
                null, new EqualityToDrawableConverter(8, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA8Button.Background,
                null, new EqualityToDrawableConverter(9, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA9Button.Background,
                null, new EqualityToDrawableConverter(10, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA10Button.Background,
                null, new EqualityToDrawableConverter(11, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA11Button.Background,
                null, new EqualityToDrawableConverter(12, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA12Button.Background,
                null, new EqualityToDrawableConverter(13, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA13Button.Background,
                null, new EqualityToDrawableConverter(14, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA14Button.Background,
                null, new EqualityToDrawableConverter(15, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA15Button.Background,
                null, new EqualityToDrawableConverter(16, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA16Button.Background,
                null, new EqualityToDrawableConverter(17, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.QA17Button.Background,
                null, new EqualityToDrawableConverter(18, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.SelectedApiIndex,
                v => v.CustomButton.Background,
                null, new EqualityToDrawableConverter(19, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            // The identity group uses indices 20 to 25 against IdentityServerSelectedIndex, the
            // same values its buttons send to IdentityServerEnvIndexChangedCommand.
            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.IdentityServerSelectedIndex,
                v => v.IdentityServerProductionButton.Background,
                null, new EqualityToDrawableConverter(20, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.IdentityServerSelectedIndex,
                    v => v.IdentityServerStagingButton.Background,
                    null, new EqualityToDrawableConverter(21, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.IdentityServerSelectedIndex,
                    v => v.IdentityServerQA1Button.Background,
                    null, new EqualityToDrawableConverter(22, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.IdentityServerSelectedIndex,
                    v => v.IdentityServerQA2Button.Background,
                    null, new EqualityToDrawableConverter(23, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.IdentityServerSelectedIndex,
                    v => v.IdentityServerQA3Button.Background,
                    null, new EqualityToDrawableConverter(24, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.IdentityServerSelectedIndex,
                    v => v.IdentityServerOtherButton.Background,
                    null, new EqualityToDrawableConverter(25, CloudSettingsFragment.SelectedOptionColor, CloudSettingsFragment.UnselectedOptionColor)));

            // Two-way binding: typing in the field writes ConnectApiUrl on the view model, and
            // changes to ConnectApiUrl on the view model refresh the field.
            this.B(this.Bind(this.ViewModel,
                vm => vm.ConnectApiUrl,
                v => v.ConnectApiUrlEditText.Text));

            // Two-way as well: CloudServiceUrl and the field's text follow each other.
            this.B(this.Bind(this.ViewModel,
                vm => vm.CloudServiceUrl,
                v => v.CloudServiceUrlEditText.Text));

            // Two-way: edits to IdentityServiceUrl reach the identity field, and typing there
            // writes back.
            this.B(this.Bind(this.ViewModel,
                vm => vm.IdentityServiceUrl,
                v => v.IdentityServerUrlEdit.Text));

            // One-way, so the company id can be shown but not edited from this screen.
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.CloudServiceCompanyId,
                    v => v.CompanyIdTextView.Text));

            // Both API URL fields share IsApiTextEditable, so they are enabled or disabled
            // together. The identity field has its own flag below.
            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.IsApiTextEditable,
                v => v.ConnectApiUrlEditText.Enabled));

            this.B(this.OneWayBind(this.ViewModel,
                vm => vm.IsApiTextEditable,
                v => v.CloudServiceUrlEditText.Enabled));

            // Lets the identity URL field be enabled separately from the API URL fields.
            this.B(this.OneWayBind(this.ViewModel,
                    vm => vm.IsIdentityTextEditable,
                    v => v.IdentityServerUrlEdit.Enabled));

        }

        /// <summary>
        /// Acts only on the action bar home item, Android.Resource.Id.Home, by executing
        /// DismissCommand with a null parameter. Base handling still runs afterwards for every
        /// item, home included, and its result is returned unchanged.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.ViewModel.DismissCommand.Execute(null);
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The Export attribute publishes the method to Java under the name viewModelId, so
        /// Java-side code can call it. The override adds nothing beyond that export and returns the
        /// base result.
        /// </summary>
        [Java.Interop.Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        /// <summary>
        /// Exported to Java as screenDismissed with the same two string arguments, which are passed
        /// straight through to the base implementation.
        /// </summary>
        [Java.Interop.Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        /// <summary>
        /// Exported to Java as backPressed. The value the base implementation returns is handed
        /// back to the Java caller as is.
        /// </summary>
        [Java.Interop.Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }
    }
}
