/*
 * Shows an approval summary screen: a pay-period header with previous and next buttons, a status
 * label and an approved icon, above a card grid filled from the view model's Items list. The
 * RecyclerViewViewModelAdapter built in OnCreate calls back into this fragment to choose a view
 * type, create a holder and bind each item, based on the item's runtime type. Bind ties view-model
 * properties to widget text and visibility and hooks the adapter's CollectionChanged to a full
 * refresh; Unbind removes that hook. Card button callbacks turn the tapped view back into a list
 * position and run the matching view-model command. An offline overlay is added to or removed from
 * the root view when IsOffline changes, and a size monitor running between OnStart and OnStop
 * recomputes the grid's columns on resize.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Fabric.ViewModels;
using Fabric.Extensions;
using Mobile.AndroidOS.ValueConverters;
using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// Registers the class under this fixed Java name, so the Android side refers to the fragment
    /// by it rather than by a generated name.
    /// </summary>
    [Android.Runtime.Register("mobile.androidos.views.ApprovalSummaryFragment")]
    public class ApprovalSummaryFragment : BaseFragment<ApprovalSummaryViewModel>, ISummaryItemViewCallback, ICommandItemViewCallback
    {
        /// <summary>
        /// Each holder keeps the wrapper view object, so OnBindViewHolderAction can call its Update
        /// method, while the base class receives the wrapper's inner Android view.
        /// </summary>
        public class SummaryItemViewHolder : RecyclerView.ViewHolder
        {
            public ApprovalSummaryItemView SummaryItemView { get; }

            public SummaryItemViewHolder(ApprovalSummaryItemView view) : base(view.View)
            {
                SummaryItemView = view;
            }
        }

        /// <summary>
        /// Holder for problem cards, which get no button callback in OnCreateViewHolderFunc.
        /// </summary>
        public class ProblemItemViewHolder : RecyclerView.ViewHolder
        {
            public ApprovalProblemItemView ProblemItemView { get; }

            public ProblemItemViewHolder(ApprovalProblemItemView view) : base(view.View)
            {
                ProblemItemView = view;
            }
        }

        /// <summary>
        /// Holder for plain approve cards; its view reports presses back through OnApprovePressed.
        /// </summary>
        public class ApproveItemViewHolder : RecyclerView.ViewHolder
        {
            public ApprovalCommandItemView CommandItemView { get; }

            public ApproveItemViewHolder(ApprovalCommandItemView view) : base(view.View)
            {
                CommandItemView = view;
            }
        }

        /// <summary>
        /// Holder for approve cards of the message-command kind; presses also arrive at
        /// OnApprovePressed.
        /// </summary>
        public class ApproveMessageItemViewHolder : RecyclerView.ViewHolder
        {
            public ApprovalMessageCommandItemView CommandMessageItemView { get; }

            public ApproveMessageItemViewHolder(ApprovalMessageCommandItemView view) : base(view.View)
            {
                CommandMessageItemView = view;
            }
        }

        /// <summary>
        /// Built in OnCreate, so it already exists when CreateView attaches it and Bind subscribes
        /// to it.
        /// </summary>
        private RecyclerViewViewModelAdapter<object> _collectionAdapter;
        /// <summary>
        /// Non-null only between StartSizeMonitor and StopSizeMonitor.
        /// </summary>
        private ViewSizeChangeMonitor _viewSizeChangeMonitor;

        public AppCompatImageButton PrevButton { get; set; }
        public TextView WeekText { get; set; }
        public AppCompatImageButton NextButton { get; set; }
        public TextView ApprovalStatusLabel { get; set; }
        public ImageView ApprovedImage { get; set; }
        public RecyclerView CollectionView { get; private set; }
        public ProgressBar LoadingIndicator { get; set; }
        public ViewGroup PayPeriodContainer { get; set; }

#region OfflineView

        /// <summary>
        /// The getter reports whether the overlay exists. The setter acts only on a change: setting
        /// true twice never adds a second overlay, and HideOfflineView, which reads _offlineView,
        /// is never reached when no overlay is shown.
        /// </summary>
        public System.Boolean IsOfflineViewVisible
        {
            get { return _offlineView != null; }
            set
            {
                if (_offlineView == null && value)
                {
                    ShowOfflineView();
                    return;
                }

                if (_offlineView != null && !value)
                {
                    HideOfflineView();
                    return;
                }
            }
        }
        /// <summary>
        /// Holds the inflated overlay while it is shown and null otherwise; this nullness is the
        /// visibility state.
        /// </summary>
        private Android.Views.View _offlineView { get; set; }

        /// <summary>
        /// Read only when the overlay is created; a null or empty value leaves the label text from
        /// the layout in place.
        /// </summary>
        public String OfflineMessage { get; set; }

        /// <summary>
        /// Copied to the retry button when the overlay is created, even when it is null.
        /// </summary>
        public String TryAgainButtonText { get; set; }

#endregion

        /// <summary>
        /// Cast to int as the adapter's view type; GetItemViewTypeFunc and OnCreateViewHolderFunc
        /// must agree on these values.
        /// </summary>
        enum ViewType
        {
            Summary,
            ApproveCommand,
            ProblemItem,
            ApproveMessageCommand
        }

        /// <summary>
        /// Runs after base.OnCreate; the adapter gets the ViewModel and four callbacks here but is
        /// only attached to the list in CreateView.
        /// </summary>
        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _collectionAdapter = new RecyclerViewViewModelAdapter<object>(ViewModel)
            {
                GetItemViewTypeFunc = GetItemViewTypeFunc,
                OnCreateViewHolderFunc = OnCreateViewHolderFunc,
                OnBindViewHolderAction = OnBindViewHolderAction,
                OnViewDetachedAction = OnViewDetachedAction
            };
        }

        /// <summary>
        /// Monitors the fragment's root view; StartSizeMonitor first stops any earlier monitor.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            StartSizeMonitor(View);
        }

        /// <summary>
        /// Stops the monitor, so no resize events reach SizeChanged while the fragment is stopped.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();

            StopSizeMonitor();
        }

        /// <summary>
        /// Detaches the adapter so the RecyclerView no longer holds it once the fragment is
        /// destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            CollectionView.SetAdapter(null);
        }

        /// <summary>
        /// Inflates without attaching to the container and looks up every widget that the bindings
        /// in Bind read.
        /// </summary>
        protected override global::Android.Views.View CreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.ApprovalSummaryFragment, container, false);

            PayPeriodContainer = view.FindViewById<ViewGroup>(Resource.Id.PayPeriodContainer);
            PrevButton = view.FindViewById<AppCompatImageButton>(Resource.Id.PrevButton);
            WeekText = view.FindViewById<TextView>(Resource.Id.WeekText);
            NextButton = view.FindViewById<AppCompatImageButton>(Resource.Id.NextButton);
            LoadingIndicator = view.FindViewById<ProgressBar>(Resource.Id.Loading);
            ApprovalStatusLabel = view.FindViewById<TextView>(Resource.Id.ApprovalStatusText);
            ApprovedImage = view.FindViewById<ImageView>(Resource.Id.ApprovedImage);
            CollectionView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);

            // Mutate gives each wrapped drawable its own state, so tinting here leaves other users
            // of the same drawable unchanged; the arrows use a state list, so their tint follows
            // button state.
            DrawableCompat.SetTintList(DrawableCompat.Wrap(PrevButton.Drawable).Mutate(), ContextCompat.GetColorStateList(this.Context, Resource.Drawable.button_tint));
            DrawableCompat.SetTintList(DrawableCompat.Wrap(NextButton.Drawable).Mutate(), ContextCompat.GetColorStateList(this.Context, Resource.Drawable.button_tint));
            DrawableCompat.SetTint(DrawableCompat.Wrap(ApprovedImage.Drawable).Mutate(), ContextCompat.GetColor(this.Context, Resource.Color.green_500));

            // Both values are in pixels. The layout manager derives its column count from the
            // minimum card width, and the decoration shares the same spacing and layout manager.
            var spacing = Resources.GetDimensionPixelSize(Resource.Dimension.recycler_view_card_space);
            var minCardWidth = Resources.GetDimensionPixelSize(Resource.Dimension.min_card_width);
            var layoutManager = new DefaultStaggeredGridLayoutManager(minCardWidth, spacing);
            var decoration = new FixedSpacingItemDecoration(spacing, layoutManager, -1);

            CollectionView.SetAdapter(_collectionAdapter);
            CollectionView.SetLayoutManager(layoutManager);
            CollectionView.AddItemDecoration(decoration);

            return view;
        }

        protected override void Bind()
        {
            base.Bind();

            // Drives the IsOfflineViewVisible setter, which adds or removes the overlay.
            B(this.OneWayBind(ViewModel, vm => vm.IsOffline, v => v.IsOfflineViewVisible));

            B(this.OneWayBind(ViewModel, vm => vm.OfflineText, v => v.OfflineMessage));

            B(this.OneWayBind(ViewModel, vm => vm.TryAgainButtonText, v => v.TryAgainButtonText));

            // Converter pairs differ on purpose: Invisible keeps a widget's space in the layout,
            // while Gone frees it.
            B(this.OneWayBind(ViewModel, vm => vm.IsPrevPayPeriodButtonVisible,
                            v => v.PrevButton.Visibility, null, 
                            new BoolToViewStatesConverter(ViewStates.Invisible, ViewStates.Visible)));

            // IsInitialized controls both the week text and the status label.
            B(this.OneWayBind(ViewModel, vm => vm.IsInitialized, 
                            v => v.WeekText.Visibility, null, 
                            new BoolToViewStatesConverter(ViewStates.Invisible, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.DateText, v => v.WeekText.Text));

            B(this.OneWayBind(ViewModel, vm => vm.IsNextPayPeriodButtonVisible, 
                            v => v.NextButton.Visibility, null, 
                            new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));

            B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.LoadingIndicator.Visibility, null, new BoolToViewStatesConverter(ViewStates.Invisible, ViewStates.Visible)));

            B(this.OneWayBind(ViewModel, vm => vm.IsInitialized,
                            v => v.ApprovalStatusLabel.Visibility, null,
                            new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.ApprovalStatusText, v => v.ApprovalStatusLabel.Text));
            B(this.OneWayBind(ViewModel, vm => vm.IsApproved,
                            v => v.ApprovedImage.Visibility, null,
                            new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));

            B(this.BindCommand(ViewModel, vm => vm.LoadPreviousPayPeriodCommand, v => v.PrevButton));
            B(this.BindCommand(ViewModel, vm => vm.LoadNextPayPeriodCommand, v => v.NextButton));
            
            // Subscribed here and removed in Unbind, so each bind cycle has exactly one handler.
            _collectionAdapter.CollectionChanged += CollectionChanged;
        }

        protected override void Unbind()
        {
            base.Unbind();

            _collectionAdapter.CollectionChanged -= CollectionChanged;
        }

        /// <summary>
        /// Ignores the event details and rebinds every item, whatever changed.
        /// </summary>
        private void CollectionChanged(System.Object sender, CollectionChangedEventArgs args)
        {
            CollectionView.GetAdapter().NotifyDataSetChanged();
        }

        /// <summary>
        /// The message-command test comes before the plain command test, so an item matching both
        /// gets the message-command view. Any other type throws.
        /// </summary>
        public int GetItemViewTypeFunc(int position)
        {
            var item = ViewModel.Items[position];

            if (item is ApprovalSummaryItem)
                return (int)ViewType.Summary;
            else if (item is ApprovalMessageCommandItem)
                return (int) ViewType.ApproveMessageCommand;
            else if (item is ApprovalCommandItem)
                return (int)ViewType.ApproveCommand;
            else if (item is ApprovalProblemsItem)
                return (int)ViewType.ProblemItem;

            throw new Exception("Unknown model type for view");
        }

        /// <summary>
        /// Summary and both command views get this fragment as their callback, which routes presses
        /// to OnDetailsPressed or OnApprovePressed; problem views get none.
        /// </summary>
        private RecyclerView.ViewHolder OnCreateViewHolderFunc(ViewGroup parent, int viewType)
        {
            switch (((ViewType)viewType))
            {
                case ViewType.Summary:
                    return new SummaryItemViewHolder(new ApprovalSummaryItemView(View.Context, parent)
                    {
                        DetailsAction = this
                    });

                case ViewType.ApproveMessageCommand:
                    return new ApproveMessageItemViewHolder(new ApprovalMessageCommandItemView(View.Context, parent)
                    {
                        ApproveAction = this
                    });

                case ViewType.ApproveCommand:
                    return new ApproveItemViewHolder(new ApprovalCommandItemView(View.Context, parent)
                    {
                        ApproveAction = this
                    });

                case ViewType.ProblemItem:
                    return new ProblemItemViewHolder(new ApprovalProblemItemView(View.Context, parent));
            }

            // Reached for any int that is not one of the four ViewType values.
            throw new Exception("Unknown ViewType");
        }

        /// <summary>
        /// Uses the same type tests in the same order as GetItemViewTypeFunc, so each cast matches
        /// the holder created for that position. Example: an ApprovalCommandItem at position 3
        /// gives ApproveCommand, then an ApproveItemViewHolder, so the cast to
        /// ApproveItemViewHolder succeeds.
        /// </summary>
        private void OnBindViewHolderAction(RecyclerView.ViewHolder holder, int position)
        {
            var data = ViewModel.Items[position];

            if (data is ApprovalSummaryItem)
            {
                var summaryItemView = ((SummaryItemViewHolder)holder).SummaryItemView;
                summaryItemView.Update(data);
                return;
            }

            if (data is ApprovalMessageCommandItem)
            {
                var commandMessageItemView = ((ApproveMessageItemViewHolder)holder).CommandMessageItemView;
                commandMessageItemView.Update(data);
                return;
            }

            if (data is ApprovalCommandItem)
            {
                var commandItemView = ((ApproveItemViewHolder)holder).CommandItemView;
                commandItemView.Update(data);
                return;
            }

            if (data is ApprovalProblemsItem)
            {
                var problemItemView = ((ProblemItemViewHolder)holder).ProblemItemView;
                problemItemView.Update(data);
                return;
            }

            throw new Exception("Unknown model type for view");
        }

        /// <summary>
        /// Intentionally empty; the adapter requires a detach callback.
        /// </summary>
        private void OnViewDetachedAction(RecyclerView.ViewHolder viewHolder)
        {
            
        }

        /// <summary>
        /// The view must be a direct child of CollectionView. Its layout position indexes
        /// ViewModel.Items, and that item becomes the command parameter.
        /// </summary>
        public void OnApprovePressed(global::Android.Views.View view)
        {
            var position = CollectionView.GetChildLayoutPosition(view);
            var item = ViewModel.Items[position];

            ViewModel.ChangeApprovalCommand.Execute(item);
        }

        /// <summary>
        /// Same position lookup as OnApprovePressed, but runs the details navigation command.
        /// </summary>
        public void OnDetailsPressed(global::Android.Views.View view)
        {
            var position = CollectionView.GetChildLayoutPosition(view);
            var item = ViewModel.Items[position];

            ViewModel.NavigateToDetailsCommand.Execute(item);
        }

        /// <summary>
        /// Inflates using the root view's layout parameters without attaching, then adds the
        /// overlay as the root's last child once its text and click handler are set.
        /// </summary>
        public void ShowOfflineView()
        {
            var rootView = (ViewGroup) View.RootView;
            _offlineView = LayoutInflater.Inflate(Resource.Layout.OfflineView, rootView, false);
            var offlineLabel = _offlineView.FindViewById<TextView>(Resource.Id.OfflineLabel);
            var tryAgainButton = _offlineView.FindViewById<Button>(Resource.Id.TryAgainButton);

            if (!String.IsNullOrEmpty(OfflineMessage))
            {
                offlineLabel.Text = OfflineMessage;
            }
            tryAgainButton.Text = TryAgainButtonText;
            tryAgainButton.Click += Button_Click;
            ViewCompat.SetBackgroundTintList(tryAgainButton, ContextCompat.GetColorStateList(this.Context, Resource.Color.primary));
            rootView.AddView(_offlineView);
        }

        /// <summary>
        /// Unhooks the click handler before removing the view, then clears the field so
        /// IsOfflineViewVisible reads false.
        /// </summary>
        public void HideOfflineView(Action<bool> completion = null)
        {
            var tryAgainButton = _offlineView.FindViewById<Button>(Resource.Id.TryAgainButton);
            tryAgainButton.Click -= Button_Click;
            var rootView = (ViewGroup)View.RootView;
            rootView.RemoveView(_offlineView);
            _offlineView = null;
        }

        /// <summary>
        /// Runs the view model's retry command with no parameter.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            //RETRY THE OFFLINE ACTION
            ViewModel.TryAgainCommand.Execute(null);
        }

        /// <summary>
        /// Stopping first means a repeated start never leaves two monitors raising SizeChanged.
        /// </summary>
        private void StartSizeMonitor(Android.Views.View view)
        {
            StopSizeMonitor();
            _viewSizeChangeMonitor = new ViewSizeChangeMonitor(view);
            _viewSizeChangeMonitor.SizeChanged += SizeChanged;
            _viewSizeChangeMonitor.Start();
        }

        /// <summary>
        /// Does nothing when no monitor is running; otherwise it stops the monitor, unsubscribes
        /// and clears the field.
        /// </summary>
        private void StopSizeMonitor()
        {
            if (_viewSizeChangeMonitor != null)
            {
                _viewSizeChangeMonitor.Stop();
                _viewSizeChangeMonitor.SizeChanged -= SizeChanged;
                _viewSizeChangeMonitor = null;
            }
        }

        /// <summary>
        /// Recomputes the column count from the new size, then rebinds every card for the new
        /// layout.
        /// </summary>
        private void SizeChanged(object sender, ViewSizeChangeMonitor.SizeChangedEventArgs e)
        {
            ((DefaultStaggeredGridLayoutManager)CollectionView.GetLayoutManager()).UpdateSpanCount(e.Width, e.Height);
            CollectionView.GetAdapter().NotifyDataSetChanged();
        }

        /// <summary>
        /// Export exposes these overrides to Java under the given names; each one only forwards to
        /// the base implementation.
        /// </summary>
        [Java.Interop.Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        [Java.Interop.Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        [Java.Interop.Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }
    }
}
