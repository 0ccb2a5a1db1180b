/*
 * Base class for fragments that each own a view model of type TViewModel. OnCreate resolves a
 * navigation service and either creates the view model or, when retaining is requested, looks it
 * up by a saved Guid in a dictionary held in the current session's cache. OnStart binds the view
 * model, then runs the fragment's Bind, whose subscriptions are collected through B and disposed
 * by Unbind in OnStop. After binding, the view model's initial update runs, or waits until
 * SetMenuVisibility reports the fragment visible. A busy overlay is added to the root view and
 * removed with an animation, driven by the view model through IsBusyViewVisible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using DryIoc;
using Fabric.Assertions;
using Fabric.Extensions;
using Fabric.Services;
using Fabric.ViewModels;
using Java.Interop;
using Mobile.Shared;
using ReactiveUI;
using ReactiveUI.AndroidSupport;
using PCLStorage;
using Splat;

namespace Mobile.AndroidOS.Views
{
    public abstract class BaseFragment<TViewModel> : ReactiveFragment<TViewModel>, IHostedFragment, IBaseFragment where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Argument and saved-state key that tells OnCreate to keep the view model in the session
        /// cache; `new` hides the inherited member of the same name.
        /// </summary>
        public new const string RetainViewModelKey = "baseFragment.retainViewModel";
        /// <summary>
        /// When true in Arguments, OnStart skips the initial update unless the menu is visible, and
        /// SetMenuVisibility(true) runs it later.
        /// </summary>
        public const string DelayInitialUpdateUntilVisibleKey = "baseFragment.delayInitialUpdateUntilVisible";
        /// <summary>
        /// Saved-state key for the retained view model's Guid as a string, read back by
        /// RestoreViewModel.
        /// </summary>
        private const string ViewModelIdKey = "baseFragment.viewModelId";
        /// <summary>
        /// Cache key of the Dictionary&lt;Guid, BaseViewModel&gt; shared by every retaining
        /// fragment in the current session.
        /// </summary>
        private const string ViewModelCacheKey = "baseFragment.viewModel";

        private INavigationService _navigationService;
        /// <summary>
        /// Subscriptions registered through B while bound; Unbind disposes and clears them.
        /// </summary>
        private List<IDisposable> _bindings;
        /// <summary>
        /// Non-null exactly while an overlay is inflated and not yet removed; IsBusyViewVisible is
        /// derived from it.
        /// </summary>
        private View _busyView { get; set; }
        /// <summary>
        /// Set once InitialUpdate has run, or when a cached view model was restored, so later
        /// OnStart or visibility calls skip it.
        /// </summary>
        private bool _didInitialUpdate;
        private bool _retainViewModel;
        private bool _delayInitialUpdateUntilVisible;
        /// <summary>
        /// True from the start of Bind until Unbind; B and ViewModelInitialUpdate assert it.
        /// </summary>
        private bool _isBound;
        /// <summary>
        /// Subclasses set this to run InitialUpdate on every OnStart or visibility change instead
        /// of once.
        /// </summary>
        protected bool _alwaysUpdate;

        /// <summary>
        /// Inflates the layout and keeps references to its child views; called from OnCreateView,
        /// so those references exist before Bind runs in OnStart.
        /// </summary>
        protected abstract View CreateView(LayoutInflater inflater, ViewGroup container);


        public bool BusyViewOperationFailed { get; set; }
        public string BusyViewMessage { get; set; }

        /// <summary>
        /// Bound from the view model's IsBusyVisible: true with no overlay shows one, false with an
        /// overlay hides it, and any other combination does nothing.
        /// </summary>
        public bool IsBusyViewVisible
        {
            get { return _busyView != null; }
            set
            {
                if (_busyView == null && value)
                    ShowBusyView();
                if (_busyView != null && !value)
                    HideBusyView();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _bindings = new List<IDisposable>();
            _navigationService = Ioc.Container.Resolve<INavigationService>();
            _navigationService.Setup(this);

            // Without Arguments this falls back to false, so the initial update runs in OnStart.
            _delayInitialUpdateUntilVisible = Arguments?.GetBoolean(DelayInitialUpdateUntilVisibleKey) ?? false;

            var extras = Arguments?.GetString("extras") ?? Fabric.Services.Extras.Empty.ToJson();

            // Keeps this fragment instance across configuration changes.
            RetainInstance = true;
            // The saved state wins over Arguments, so the choice made at first creation survives
            // recreation; with neither, the view model is not retained.
            _retainViewModel = savedInstanceState?.GetBoolean(RetainViewModelKey) ?? Arguments?.GetBoolean(RetainViewModelKey) ?? false;
            if (_retainViewModel)
            {
                var sessionService = Ioc.Container.Resolve<ISessionService>();
                var viewModels = sessionService.CurrentSession?.Cache
                    .GetOrAddValue<Dictionary<Guid, BaseViewModel>, string, object>(ViewModelCacheKey);
                // With no current session the `?.` chain yields null, and a new local dictionary
                // is used instead.
                if (viewModels == null)
                    viewModels = new Dictionary<Guid, BaseViewModel>();

                // A cached view model is reused only when the saved id matches; otherwise a new
                // one is created and registered under its own Id.
                ViewModel = RestoreViewModel(viewModels, savedInstanceState);
                if (ViewModel == null)
                    ViewModel = CreateViewModel(extras);
                viewModels[ViewModel.Id] = ViewModel;
                // A retained view model can outlive the fragment that created it, so its
                // navigation service is pointed at this instance.
                if (ViewModel.NavigationService is Services.NavigationService)
                    ((Services.NavigationService) ViewModel.NavigationService).Owner = this;
            }
            else
                ViewModel = CreateViewModel(extras);
        }

        /// <summary>
        /// Resolves a fresh view model from the container and sets it up with this fragment's
        /// navigation service and the extras JSON.
        /// </summary>
        private TViewModel CreateViewModel(string extras)
        {
            var viewModel = Ioc.Container.Resolve<TViewModel>();
            viewModel.Setup(_navigationService, extras);
            return viewModel;

        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Together with the id, this flag lets OnCreate on recreation find the same view model
            // through RestoreViewModel.
            outState.PutBoolean(RetainViewModelKey, _retainViewModel);
            if (_retainViewModel)
                outState.PutString(ViewModelIdKey, ViewModel.Id.ToString());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return CreateView(inflater, container);
        }

        public override void OnStart()
        {
            base.OnStart();
            // The view model is bound before the fragment's own bindings, and Bind must run before
            // ViewModelInitialUpdate, which asserts _isBound.
            ViewModel.Bind();

            Bind();
            if (!_delayInitialUpdateUntilVisible || IsMenuVisible)
                ViewModelInitialUpdate();
        }

        public override void OnStop()
        {
            base.OnStop();

            // Teardown runs in the reverse order of OnStart.
            Unbind();
            ViewModel.Unbind();
        }

        public override void SetMenuVisibility(bool menuVisible)
        {
            base.SetMenuVisibility(menuVisible);
            // Covers the delayed case; _didInitialUpdate keeps this from repeating unless
            // _alwaysUpdate is set.
            if (menuVisible && _delayInitialUpdateUntilVisible)
                ViewModelInitialUpdate();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (data != null)
            {
                Screen screen;
                // If the name does not parse, screen keeps the enum's default value and is still
                // passed on.
                Enum.TryParse(data.Extras.GetString("screen"), out screen);
                var extras = data.Extras.GetString("extras");
                Splat.LogHost.Default.Debug($"BAFR:OnActivityResult:{screen}:{extras}");
                ViewModel.ScreenDismissed(screen, extras);
            }
        }

        protected virtual void ViewModelInitialUpdate()
        {
            Assert.IsTrue(_isBound);
            // Runs once per view model unless _alwaysUpdate is set; a restored view model counts
            // as already updated.
            if (!_didInitialUpdate || _alwaysUpdate)
            {
                _didInitialUpdate = true;
                ViewModel.InitialUpdate();
            }
        }

        /// <summary>
        /// Valid only while bound, that is during Bind or later before Unbind, as the assertion
        /// checks.
        /// </summary>
        protected void B(IDisposable disposable)
        {
            Assert.IsTrue(_isBound);
            _bindings.Add(disposable);
        }

        protected virtual void Bind()
        {
            // Set first so the B calls below, and those in subclass overrides after base.Bind(),
            // pass their assertion.
            _isBound = true;
            B(ViewModel
                .WhenAnyValue(vm => vm.Title)
                .Subscribe(title => Activity.Title = title));
            B(this.OneWayBind(
                ViewModel, 
                vm => vm.IsBusyVisible, 
                v => v.IsBusyViewVisible));
            B(this.OneWayBind(
                ViewModel, 
                vm => vm.BusyText, 
                v => v.BusyViewMessage));
            B(this.OneWayBind(
                ViewModel, 
                vm => vm.HasBusyOperationFailed, 
                v => v.BusyViewOperationFailed));
        }

        protected virtual void Unbind()
        {
            _isBound = false;
            foreach (var binding in _bindings)
                binding.Dispose();
            _bindings.Clear();
        }

        public void ShowBusyView()
        {
            // Inflated with the root as layout parent but not attached, then added as its last
            // child so it draws above the content.
            var rootView = (ViewGroup)View.RootView;
            _busyView = LayoutInflater.Inflate(Resource.Layout.BusyView, rootView, false);
            var textView = _busyView.FindViewById<TextView>(Resource.Id.message_text_view);
            // A blank message hides the text view entirely instead of showing empty text.
            if (string.IsNullOrWhiteSpace(BusyViewMessage))
            {
                textView.Visibility = ViewStates.Gone;
            }
            else
            {
                textView.Text = BusyViewMessage;
            }
            rootView.AddView(_busyView);

        }

        /// <summary>
        /// Fades out the message and progress bar over 500 ms. On success, the check image fades
        /// and scales in over 1000 ms, and when that ends the overlay is removed and
        /// completion(true) runs; on failure, the overlay is removed at once and completion(false)
        /// runs.
        /// </summary>
        public void HideBusyView(Action<bool> completion = null)
        {
            // hide busyView with animation
            var titleTextView = _busyView.FindViewById<TextView>(Resource.Id.message_text_view);
            var titleAnimation = new AlphaAnimation(1f, 0f) {Duration = 500};
            titleAnimation.AnimationEnd += (sender, e) =>
            {
                titleTextView.Visibility = ViewStates.Gone;
            };
            titleTextView.StartAnimation(titleAnimation);

            var progressView = _busyView.FindViewById<ProgressBar>(Resource.Id.progress_bar);
            var progressBarAnimation = new AlphaAnimation( 1f, 0f ) {Duration = 500};
            progressView.StartAnimation( progressBarAnimation );
            progressBarAnimation.AnimationEnd += (sender, e) =>
            {
                progressView.Visibility = ViewStates.Gone;
            };

            // show ok or failed state animated

            Animation fadeInAnimation = new AlphaAnimation( 0f, 1f ) { Duration = 1000 };

            // Scales from 0 to 1 on both axes around the view's own centre (pivots 0.5, 0.5),
            // keeping the final frame.
            var scaleAnimation = new ScaleAnimation( 0f, 1f, 0f, 1f, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f )
            {
                FillAfter = true,
                FillEnabled = true,
                Duration = 1000
            };

            // true makes both animations share one interpolator.
            var animationSet = new AnimationSet( true );
            animationSet.AddAnimation( fadeInAnimation );
            animationSet.AddAnimation( scaleAnimation );
            // _busyView stays set until this fires, so IsBusyViewVisible reads true for the whole
            // 1000 ms.
            animationSet.AnimationEnd += (sender, e) =>
            {
                var rootView = (ViewGroup)View.RootView;
                rootView.RemoveView(_busyView);
                completion?.Invoke(true);
                _busyView = null;
            };

            if ( !BusyViewOperationFailed )
            {
                var imageView = _busyView.FindViewById<ImageView>( Resource.Id.check_image_view );
                imageView.Visibility = ViewStates.Visible;
                imageView.StartAnimation( animationSet );
            }
            else
            {
                // On failure no check mark is shown: the overlay is hidden and removed at once.
                _busyView.Visibility = ViewStates.Gone;
                ((ViewGroup)View.RootView).RemoveView(_busyView);
                completion?.Invoke(false);
                _busyView = null;
            }
        }

        /// <summary>
        /// Subclasses publish this to Java through [Export].
        /// </summary>
        public virtual string ViewModelId()
        {
            return ViewModel.Id.ToString();
        }

        public virtual void ScreenDismissed(string screen, string extras)
        {
            // Unlike OnActivityResult, Enum.Parse throws when the name matches no Screen value.
            ViewModel.ScreenDismissed((Screen)(Enum.Parse(typeof(Screen), screen)), extras);
        }

        public virtual bool BackPressed()
        {
            // Always reports the back press as handled and leaves dismissal to the view model's
            // command.
            ViewModel.DismissCommand.Execute(null);
            return true;
        }

        /// <summary>
        /// Returns null when there is no saved state, when the id is missing (the empty string
        /// fails TryParse), or when the id is not cached. A hit sets _didInitialUpdate so the
        /// restored view model is not initialised again.
        /// </summary>
        private TViewModel RestoreViewModel(Dictionary<Guid, BaseViewModel> cache, Bundle savedInstanceState)
        {
            TViewModel viewModel = null;
            if (savedInstanceState != null)
            {
                Guid viewModelId;
                if (Guid.TryParse(savedInstanceState.GetString(ViewModelIdKey) ?? string.Empty, out viewModelId))
                {
                    viewModel = cache.GetValue<TViewModel, Guid, BaseViewModel>(viewModelId);
                    if (viewModel != null)
                        _didInitialUpdate = true;
                }
            }
            return viewModel;
        }
    }
}
