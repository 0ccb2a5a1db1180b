/*
 * Android time-clock screen fragment that links a TimeClockViewModel to its layout and exposes a
 * few entry points to Java code. CreateView inflates the layout, stores each widget in a property
 * and builds the stop/go button backgrounds. Bind then ties those properties to view-model values
 * and commands, so it relies on CreateView having run first. The view model's ClockedInDetailState
 * is shared state: its changes drive HeaderDisclosureChange, and the show/hide methods write new
 * values back into it as the details panel slides. The exported methods at the end pass state from
 * Java straight into the view model.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Fabric.Core;
using Fabric.Core.Utils;
using Fabric.ViewModels;
using Java.Interop;
using Java.Lang;
using Java.Util;
using Mobile.AndroidOS.Utils;
using Mobile.AndroidOS.ValueConverters;
using Orientation = Android.Widget.Orientation;
using Fabric.Extensions;
using ReactiveUI;
using Splat;
using Spinner = Android.Widget.Spinner;

namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// Registers the class under this Java name, which together with the Export attributes below
    /// lets Java code find the type and call its methods by those names.
    /// </summary>
    [Register("mobile.androidos.views.TimeClockFragment")]
    public class TimeClockFragment : BaseFragment<TimeClockViewModel>, ITimeClockFragment
    {
        /// <summary>
        /// Stays null until OnCreateOptionsMenu runs, so SetIconForPositionMenuItem skips any
        /// PositionIcon change that arrives before the menu exists.
        /// </summary>
        private IMenuItem _positionMenuItem;

        /// <summary>
        /// RGB triples for the three states of the green "go" circle; GreenNormal is also used as
        /// the clocked-in header colour in Bind.
        /// </summary>
        private Color GreenNormal = new Color(64, 180, 73);
        private Color GreenPressed = new Color(0, 105, 2);
        private Color GreenDisabled = new Color(162, 224, 169);

        /// <summary>
        /// Red counterparts for the octagon "stop" button; RedNormal is also used as the
        /// clocked-out header colour.
        /// </summary>
        private Color RedNormal = new Color(235, 32, 38);
        private Color RedPressed = new Color(127, 17, 0);
        private Color RedDisabled = new Color(235, 146, 150);

        /// <summary>
        /// A StateListDrawable uses the first entry whose state set matches, in the order the
        /// entries were added. StateDisabled is the wildcard set, which matches any state, so it
        /// must be added last to act as the fallback for a view that is neither pressed nor
        /// enabled. StatePressed is added first so a pressed, enabled button shows the pressed
        /// colour.
        /// </summary>
        private int[] StateNormal = { Android.Resource.Attribute.StateEnabled };
        private int[] StatePressed = { Android.Resource.Attribute.StatePressed };
        private int[] StateDisabled = StateSet.WildCard.ToArray();

        public LinearLayout TopLayout { get;  private set; }
        public View TimeStateBackgroundView { get; private set; }
        public TextView ClockStateTextView { get; private set; }
        public ImageView ClockStateImageView { get; private set; }
        public TextView EmployeeNameTextView { get; private set; }
        public TextView ElapsedTimeTextView { get; private set; }
        public ImageView DetailImageView { get; private set; }
        public FrameLayout DetailImageViewLayout { get; private set; }
        public LinearLayout TimeDetailsLayout { get; private set; }
        public TextView StartTimeTextView { get; private set; }
        public TextView LocTextView { get; private set; }
        public TextView CostCodeTextView { get; private set; }
        public TextView TimeTextView { get; private set; }
        public TextView DateTextView { get; private set; }
        public SizingTextView GoButtonTextView { get; private set; }
        public SizingTextView StopButtonTextView { get; private set; }
        public ImageButton StopOverrideImageButton { get; private set; }
        public RelativeLayout SyncStateLayout { get; private set; }
        public TextView SyncNeededTextView { get; private set; }
        public TextView SyncUpdatedTextView { get; private set; }
        public RelativeLayout OthersClockedInStateLayout { get; private set; }
        public ImageButton OthersClockedInStateImageButton { get; private set; }
        public TextView OthersClockedInStateTitleTextView { get; private set; }
        public TextView OthersClockedInStateSubtitleTextView { get; private set; }
        public TextView DefaultCostCodeTextView { get; private set; }
        public TextView DefaultLocationTextView { get; private set; }
        public LinearLayout DefaultValuesContainer { get; private set; }

        /// <summary>
        /// Setting HasOptionsMenu is what makes the framework call OnCreateOptionsMenu for this
        /// fragment.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
        }

        /// <summary>
        /// Reads ViewModel.GoButtonText and StopButtonText, so the view model and both strings must
        /// be set before this runs. The longer of the two is used as the SizingString for both
        /// buttons, so they size their text alike; for texts of lengths 2 and 4, the length-4 text
        /// is chosen for both.
        /// </summary>
        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.TimeClockFragment, container, false);

            TopLayout = view.FindViewById<LinearLayout>(Resource.Id.TopLayout);
            TimeDetailsLayout = view.FindViewById<LinearLayout>(Resource.Id.TimeDetailsLayout);
            TimeStateBackgroundView = view.FindViewById<View>(Resource.Id.TimeStateBackgroundView);
            ClockStateTextView = view.FindViewById<TextView>(Resource.Id.ClockStateTextView);
            EmployeeNameTextView = view.FindViewById<TextView>(Resource.Id.EmployeeNameTextView);
            ElapsedTimeTextView = view.FindViewById<TextView>(Resource.Id.ElapsedTimeTextView);
            ClockStateImageView = view.FindViewById<ImageView>(Resource.Id.ClockStateImageView);
            DetailImageView = view.FindViewById<ImageView>(Resource.Id.DetailImageView);
            DetailImageViewLayout = view.FindViewById<FrameLayout>(Resource.Id.DetailImageViewLayout);
            OthersClockedInStateLayout = view.FindViewById<RelativeLayout>(Resource.Id.OthersClockedInStateLayout);
            OthersClockedInStateImageButton = view.FindViewById<ImageButton>(Resource.Id.OthersClockedInStateImageButton);
            OthersClockedInStateTitleTextView = view.FindViewById<TextView>(Resource.Id.OthersClockedInStateTitle);
            OthersClockedInStateSubtitleTextView = view.FindViewById<TextView>(Resource.Id.OthersClockedInStateSubtitle);

            StartTimeTextView = view.FindViewById<TextView>(Resource.Id.StartTimeTextView);
            LocTextView = view.FindViewById<TextView>(Resource.Id.LocTextView);
            CostCodeTextView = view.FindViewById<TextView>(Resource.Id.CostCodeTextView);
            TimeTextView = view.FindViewById<TextView>(Resource.Id.TimeTextView);
            DateTextView = view.FindViewById<TextView>(Resource.Id.DateTextView);

            GoButtonTextView = view.FindViewById<SizingTextView>(Resource.Id.GoButtonTextView);
            StopButtonTextView = view.FindViewById<SizingTextView>(Resource.Id.StopButtonTextView);
            StopOverrideImageButton = view.FindViewById<ImageButton>(Resource.Id.StopOverrideImageButton);

            SyncStateLayout = view.FindViewById<RelativeLayout>(Resource.Id.SyncStateLayout);
            SyncNeededTextView = view.FindViewById<TextView>(Resource.Id.SyncNeededTextView);
            SyncUpdatedTextView = view.FindViewById<TextView>(Resource.Id.SyncUpdatedTextView);

            DefaultCostCodeTextView = view.FindViewById<TextView>(Resource.Id.DefaultCostCodeTextView);
            DefaultLocationTextView = view.FindViewById<TextView>(Resource.Id.DefaultLocationTextView);
            DefaultValuesContainer = view.FindViewById<LinearLayout>(Resource.Id.DefaultValuesContainer);
            
           //this fixes a bug where the text may run off the right side of the button on the first screen the 
           //app shows.
            GoButtonTextView.SizingString = StopButtonTextView.SizingString = 
                    (new[] {ViewModel.GoButtonText, ViewModel.StopButtonText}).MaxBy(s=>s.Length);

            // Circle shapes for go, added in the order pressed, enabled, wildcard that the
            // state-array note above requires.
            var goButtonBackground = new StateListDrawable();
            goButtonBackground.AddState(StatePressed, new StopGoDrawable(StopGoDrawable.ShapeTypeCircle, GreenPressed));
            goButtonBackground.AddState(StateNormal, new StopGoDrawable(StopGoDrawable.ShapeTypeCircle, GreenNormal));
            goButtonBackground.AddState(StateDisabled, new StopGoDrawable(StopGoDrawable.ShapeTypeCircle, GreenDisabled));
            GoButtonTextView.Background = goButtonBackground;
            GoButtonTextView.Clickable = true;

            // The same three-state pattern, using octagon shapes in red for the stop button.
            var stateListDrawable = new StateListDrawable();
            stateListDrawable.AddState(StatePressed, new StopGoDrawable(StopGoDrawable.ShapeTypeOctagon, RedPressed));
            stateListDrawable.AddState(StateNormal, new StopGoDrawable(StopGoDrawable.ShapeTypeOctagon, RedNormal));
            stateListDrawable.AddState(StateDisabled, new StopGoDrawable(StopGoDrawable.ShapeTypeOctagon, RedDisabled));
            StopButtonTextView.Background = stateListDrawable;
            StopButtonTextView.Clickable = true;

            // Wrap then Mutate gives the override button its own copy of the drawable state, so
            // applying the tint list does not change other users of the same drawable.
            DrawableCompat.SetTintList(DrawableCompat.Wrap(StopOverrideImageButton.Drawable).Mutate(),
                ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));

            return view;
        }

        /// <summary>
        /// Runs after CreateView, because every binding below reads a view property that CreateView
        /// filled in.
        /// </summary>
        protected override void Bind()
        {
            base.Bind();

            // WhenAnyValue also emits the current value when subscribed, so this updates the menu
            // icon at once if the menu already exists.
            B(ViewModel.WhenAnyValue(vm => vm.PositionIcon)
                .Subscribe(SetIconForPositionMenuItem));

            B(this.OneWayBind(ViewModel, vm => vm.EmployeeName, v => v.EmployeeNameTextView.Text));

            // The converter gets a pattern that matches a run of digits followed by "s" at the
            // very end of the text (for example "30s" in "2h 30s"), together with a 0.8
            // relative-size span.
            B(this.OneWayBind(ViewModel, vm => vm.ElapsedTimeText, v => v.ElapsedTimeTextView.TextFormatted,
                vmToViewConverterOverride: new RegexSuffixSpanConverter("\\d+s$", new RelativeSizeSpan(0.8f))));

            // The converter is given true as the value to compare IsClockedIn with, plus the green
            // and red normal colours for the header background.
            B(this.OneWayBind(ViewModel, vm => vm.IsClockedIn, v => v.TimeStateBackgroundView.Background,
                vmToViewConverterOverride: new EqualityToDrawableConverter(true, GreenNormal, RedNormal)));

            // In these BoolToViewStatesConverter calls the first argument is paired with false and
            // the second with true, judging by the "IsXVisible" properties they are bound to.
            B(this.OneWayBind(ViewModel, vm => vm.IsClockedInStateVisible, v => v.TimeStateBackgroundView.Visibility,
                vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));

            B(this.OneWayBind(ViewModel, vm => vm.IsElapsedTimeVisible, v => v.ElapsedTimeTextView.Visibility,
                vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));

            // The expand arrow's container uses the same flag as the elapsed time, so the two
            // always appear or disappear together.
            B(this.OneWayBind(ViewModel, vm => vm.IsElapsedTimeVisible, v => v.DetailImageViewLayout.Visibility,
                vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));

            B(this.OneWayBind(ViewModel, vm => vm.ClockedInStateText, v => v.ClockStateTextView.Text));

            B(this.OneWayBind(ViewModel, vm => vm.StartTimeText, v => v.StartTimeTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.LocationText, v => v.LocTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.CostCodeText, v => v.CostCodeTextView.Text));

            // Drives the details-panel animation. ShowDetailsPanel and HideDetailsPanel write
            // Showing, Shown, Hiding and Hidden back into this property. That re-enters
            // HeaderDisclosureChange, which ignores those values, so no loop results.
            B(ViewModel.WhenAnyValue(vm => vm.ClockedInDetailState)
                .Subscribe(HeaderDisclosureChange));

            // Reads ViewModel.IsClockedIn rather than the emitted value; both hold the same flag
            // when this runs. The new drawable is wrapped and mutated before the white tint so the
            // tint stays on this view's copy.
            B(ViewModel.WhenAnyValue(vm => vm.IsClockedIn).Subscribe(obj =>
            {
                ClockStateImageView.SetImageDrawable(
                    ViewModel.IsClockedIn
                        ? ContextCompat.GetDrawable(Activity, Resource.Drawable.ic_timer_36p)
                        : ContextCompat.GetDrawable(Activity, Resource.Drawable.ic_timer_off_36p));

                DrawableCompat.SetTint(
                    DrawableCompat.Wrap(ClockStateImageView.Drawable).Mutate(),
                    ContextCompat.GetColor(Context, Android.Resource.Color.White));
            }));

            // A click anywhere on the top layout runs ToggleTimeDetailsCommand, with the event
            // named explicitly as "Click".
            B(this.BindCommand(ViewModel, vm => vm.ToggleTimeDetailsCommand, v => v.TopLayout, "Click"));

            // The current time text goes through a converter that turns it into styled text for
            // TextFormatted.
            B(this.OneWayBind(ViewModel, vm => vm.CurrentTimeText, v => v.TimeTextView.TextFormatted,
                vmToViewConverterOverride: new TimeStringToSpannableString()));

            B(this.OneWayBind(ViewModel, vm => vm.CurrentDateText, v => v.DateTextView.Text));

            B(this.OneWayBind(ViewModel, vm => vm.GoButtonText, v => v.GoButtonTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.StopButtonText, v => v.StopButtonTextView.Text));
            // Disabling the stop button makes its StateListDrawable fall through to the wildcard
            // entry, RedDisabled.
            B(this.OneWayBind(ViewModel, vm => vm.IsStopEnabled, v => v.StopButtonTextView.Enabled));

            // The argument order is reversed compared with the visibility bindings above, so the
            // override button's visibility runs the opposite way to IsStopEnabled from them.
            B(this.OneWayBind(ViewModel, vm => vm.IsStopEnabled, v => v.StopOverrideImageButton.Visibility,
                vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));

            // No event name is given here, so ReactiveUI picks the view's default click event for
            // each of these three commands.
            B(this.BindCommand(ViewModel, vm => vm.ClockInCommand, v => v.GoButtonTextView));
            B(this.BindCommand(ViewModel, vm => vm.ClockOutCommand, v => v.StopButtonTextView));
            B(this.BindCommand(ViewModel, vm => vm.ClockOutOverrideCommand, v => v.StopOverrideImageButton));

            // Replaces the override button's tint from the colour-state list set in CreateView
            // with the single primary colour, again on a mutated copy.
            DrawableCompat.SetTint(DrawableCompat.Wrap(StopOverrideImageButton.Drawable).Mutate(),
                ContextCompat.GetColor(Context, Resource.Color.primary));

            // Receives the current string values and the command directly rather than through a
            // binding, so it is set up once per Bind call.
            SyncNeededTextView.BindClickableSpan(ViewModel.SyncNeededText, ViewModel.LocalizedSyncWord, ViewModel.SyncCommand);

            B(this.OneWayBind(ViewModel, vm => vm.IsSyncNeededTextVisible, v => v.SyncNeededTextView.Visibility, vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.LastSyncDateText, v => v.SyncUpdatedTextView.Text));
            // The top border drawable is used when sync is needed, and no background otherwise.
            B(this.OneWayBind(ViewModel, vm => vm.IsSyncNeededTextVisible, v => v.SyncStateLayout.Background,
                vmToViewConverterOverride: new BoolToDrawablesConverter(ContextCompat.GetDrawable(Activity, Resource.Drawable.border_top), null)));

            // The "others clocked in" bar is shown or removed as a whole by IsOthersBarVisible.
            B(this.OneWayBind(ViewModel, vm => vm.IsOthersBarVisible, v => v.OthersClockedInStateLayout.Visibility, vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.OthersClockedInTitle, v => v.OthersClockedInStateTitleTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.OthersClockedInSubtitle, v => v.OthersClockedInStateSubtitleTextView.Text));
            // The subtitle and the list button both follow the subtitle's length. The subtitle
            // uses Gone so it takes no space, while the button uses Invisible so it keeps its
            // space in the RelativeLayout.
            B(this.OneWayBind(ViewModel, vm => vm.OthersClockedInSubtitle, v => v.OthersClockedInStateSubtitleTextView.Visibility, vmToViewConverterOverride: new StringLengthToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.OthersClockedInSubtitle, v => v.OthersClockedInStateImageButton.Visibility, vmToViewConverterOverride: new StringLengthToViewStatesConverter(ViewStates.Invisible, ViewStates.Visible)));
            B(this.BindCommand(ViewModel, vm => vm.ShowClockedInListScreenCommand, v => v.OthersClockedInStateImageButton));

            // The default cost-code and location values fill text views inside
            // DefaultValuesContainer, which is shown only when
            // ShouldDisplayDefaultCostCodeAndLocation is true.
            B(this.OneWayBind(ViewModel, vm => vm.DefaultCostCodeText, v => v.DefaultCostCodeTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.DefaultLocationText, v => v.DefaultLocationTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.ShouldDisplayDefaultCostCodeAndLocation, v => v.DefaultValuesContainer.Visibility, vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
        }

        /// <summary>
        /// Clears whatever the base call added, so the menu ends with just the GPS item (order
        /// Menu.None, which is 0) followed by the sync item (order 1), both untitled and icon-only.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            menu.Clear();

            _positionMenuItem = menu.Add(Menu.None, Resource.Id.menuGps, Menu.None, (ICharSequence)null);
            _positionMenuItem.SetShowAsAction(ShowAsAction.IfRoom);
            // Applies the current PositionIcon here because any emission before _positionMenuItem
            // existed was skipped.
            SetIconForPositionMenuItem(ViewModel.PositionIcon);

            var item = menu.Add(Menu.None, Resource.Id.menuSync, 1, (ICharSequence)null);

            // The sync icon is tinted with the same inactiveTabText colour as the position icon.
            Drawable drawable = Context.GetDrawableOfColor(Resource.Drawable.ic_sync_24p, new Color(ContextCompat.GetColor(Context, Resource.Color.inactiveTabText)));
            item.SetIcon(drawable);
            item.SetShowAsAction(ShowAsAction.IfRoom);
        }

        /// <summary>
        /// Runs the matching view-model command for either item. The base result is returned in
        /// every case, including after handling one of them.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menuGps)
            {
                ViewModel.ShowCurrentPositionScreenCommand.Execute(null);
            }
            else if (item.ItemId == Resource.Id.menuSync)
            {
                ViewModel.SyncCommand.Execute(null);
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Maps the three known PositionIcon values to GPS drawables and tints them; any other
        /// value leaves resourcesId at 0 before it is passed on.
        /// </summary>
        private void SetIconForPositionMenuItem(PositionIcon state)
        {
            if (_positionMenuItem != null)
            {
                var resourcesId = 0;

                switch (state)
                {
                    case PositionIcon.Solid:
                        resourcesId = Resource.Drawable.ic_gps_fixed_24p;
                        break;
                    case PositionIcon.Empty:
                        resourcesId = Resource.Drawable.ic_gps_not_fixed_24p;
                        break;
                    case PositionIcon.Disabled:
                        resourcesId = Resource.Drawable.ic_gps_off_24p;
                        break;
                    default:
                        break;
                }
                var drawable = this.Context.GetDrawableOfColor(
                    resourcesId,
                    new Color(ContextCompat.GetColor(this.Context, Resource.Color.inactiveTabText)));
                _positionMenuItem.SetIcon(drawable);
            }
        }

        /// <summary>
        /// Only StartHiding and StartShowing do anything. Each rotates the arrow 180 degrees about
        /// its own size, left for hiding and right for showing, and then starts the matching panel
        /// slide.
        /// </summary>
        private void HeaderDisclosureChange(ClockedInDetailState panelState)
        {
            switch (panelState)
            {
                case ClockedInDetailState.StartHiding:
                {
                    AnimationUtility.AnimateRotateLeft(DetailImageView, 180, DetailImageView.Width, DetailImageView.Height,
                        null);
                    HideDetailsPanel();

                    break;
                }
                case ClockedInDetailState.StartShowing:
                {
                    AnimationUtility.AnimateRotateRight(DetailImageView, 180, DetailImageView.Width, DetailImageView.Height,
                        null);
                    ShowDetailsPanel();

                    break;
                }
            }
        }

        /// <summary>
        /// The guard stops a second slide from starting if the state has moved on. Setting Showing
        /// right away also means a repeated trigger is ignored by HeaderDisclosureChange.
        /// </summary>
        private void ShowDetailsPanel()
        {
            if (ViewModel.ClockedInDetailState != ClockedInDetailState.StartShowing)
            {
                return;
            }

            ViewModel.ClockedInDetailState = ClockedInDetailState.Showing;

            TimeDetailsLayout.Visibility = ViewStates.Visible;

            // Absolute y offsets: with a panel 120 high and a top layout 200 high, the panel moves
            // from 120 above its laid-out place to 200 below it over 250 ms, and FillAfter holds
            // it at that end offset.
            var 
                    // create an animation that moves down the entire height of the tiny view we just unwrapped..
                    animate = new TranslateAnimation(Dimension.Absolute, 0,
                        Dimension.Absolute, 0, // Don't animate on the x-axis
                        Dimension.Absolute, -TimeDetailsLayout.Height, // Start
                        Dimension.Absolute, TopLayout.Height // End
                    )
                    {Duration = 250, FillAfter = true};

            // Shown is written only when the slide ends, so until then the state stays Showing.
            animate.AnimationEnd += (s, e) => { ViewModel.ClockedInDetailState = ClockedInDetailState.Shown; };

            TimeDetailsLayout.StartAnimation(animate);
        }

        /// <summary>
        /// Mirrors ShowDetailsPanel: it runs only from StartHiding and moves to Hiding at once, so
        /// a repeated trigger does nothing.
        /// </summary>
        private void HideDetailsPanel()
        {
            if (ViewModel.ClockedInDetailState != ClockedInDetailState.StartHiding)
            {
                return;
            }

            ViewModel.ClockedInDetailState = ClockedInDetailState.Hiding;

            // Makes the panel visible for the length of the slide.
            TimeDetailsLayout.Visibility = ViewStates.Visible;

            // The reverse of the expand slide: it starts TopLayout.Height below and ends one panel
            // height above. FillAfter keeps the panel at that end offset rather than snapping
            // back, and the panel is hidden when the slide ends.
            var
                    // create an animation that moves up the entire height of the tiny view we just unwrapped..
                    animate = new TranslateAnimation(Dimension.Absolute, 0,
                        Dimension.Absolute, 0, // Don't animate on the x-axis
                        Dimension.Absolute, TopLayout.Height, // Start
                        Dimension.Absolute, -TimeDetailsLayout.Height // End
                    )
                    {Duration = 250, FillAfter = true};

            // At the end the panel becomes Gone so it no longer takes layout space, and only then
            // is Hidden written.
            animate.AnimationEnd += (s, e) =>
            {
                TimeDetailsLayout.Visibility = ViewStates.Gone;
                ViewModel.ClockedInDetailState = ClockedInDetailState.Hidden;
            };

            TimeDetailsLayout.StartAnimation(animate);
        }

        #region ITimeClockFragment

        /// <summary>
        /// These three overrides only call the base, so they exist to carry the Export names that
        /// Java callers use.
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

        /// <summary>
        /// Logs the flag and date, converts the Java Date to a DateTime and passes everything to
        /// the view model, which owns the clocked-in state shown in the bindings above.
        /// </summary>
        [Export("setClockedInState")]
        public void SetClockedInState(bool isClockedIn, Date touchDate, string locationDescription,
            string costCodeDescription)
        {
            LogHost.Default.Debug($"TCFR:setCIS:{isClockedIn}:{touchDate}");
            ViewModel.UpdateClockedInState(isClockedIn, touchDate.ToDateTime(), locationDescription, costCodeDescription);
        }

        /// <summary>
        /// Converts the Java date and hands both values to the view model, whose sync properties
        /// the bindings show.
        /// </summary>
        [Export("setSyncState")]
        public void SetSyncState(bool isSyncNeeded, Date lastSyncDate)
        {
            ViewModel.SetSyncState(isSyncNeeded, lastSyncDate.ToDateTime());
        }

        /// <summary>
        /// Passes the three counts unchanged to the view model, which produces the title and
        /// subtitle bound to the others bar.
        /// </summary>
        [Export("setClockedInStateForOthers")]
        public void SetClockedInStateForOthers(int employeeCount, int locationCount, int costCodeCount)
        {
            ViewModel.SetClockedInStateForOthers(employeeCount, locationCount, costCodeCount);
        }

        #endregion
    }
}
