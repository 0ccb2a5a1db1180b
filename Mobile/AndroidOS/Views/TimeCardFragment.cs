/*
 * Shows the time cards for the week named by WeekDescription in a staggered grid, and wires the
 * week, reload and employee buttons to commands on TimeCardViewModel. OnCreate builds the
 * collection adapter over the view model. CreateView inflates the layout, tints the buttons and
 * gives the RecyclerView its adapter, layout manager and spacing. Bind ties view-model properties
 * and commands to the widgets. OnCreateViewHolderFunc builds each card as a TimeCardItemView, and
 * OnBindViewHolderAction fills it from ViewModel.Items. Between OnStart and OnStop a size monitor
 * recomputes the grid's span count when the root view is resized, then forces every card to
 * rebind.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fabric.Services;
using Fabric.ViewModels;
using Java.Interop;
using Mobile.AndroidOS.ValueConverters;
using Mobile.Shared.ValueConverters;
using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
    [Register("mobile.androidos.views.TimeCardFragment")]
    public class TimeCardFragment : BaseFragment<TimeCardViewModel>
    {
        public ProgressBar ProgressBar { get; private set; }
        public TextView WeekText { get; private set; }
        public ImageButton PrevButton { get; private set; }
        public ImageButton NextButton { get; private set; }
        public ImageButton EmployeeButton { get; private set; }
        public ImageButton ReloadButton { get; private set; }
        public TextView LastUpdatedText { get; private set; }
        public RecyclerView RecyclerView { get; private set; }

        /// <summary>
        /// Created in OnCreate, before CreateView attaches it, so it already exists when Bind and
        /// Unbind touch its CollectionChanged event.
        /// </summary>
        private RecyclerViewViewModelAdapter<TimeCardItem> _collectionAdapter;
        /// <summary>
        /// Non-null only between StartSizeMonitor and StopSizeMonitor; StopSizeMonitor treats null
        /// as meaning no monitor is running.
        /// </summary>
        private ViewSizeChangeMonitor _viewSizeChangeMonitor;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            // The adapter reads its items from the view model and hands view types, holder
            // creation, binding and detaching to the four methods below.
            _collectionAdapter = new RecyclerViewViewModelAdapter<TimeCardItem>(ViewModel)
            {
                GetItemViewTypeFunc = GetItemViewTypeFunc,
                OnCreateViewHolderFunc = OnCreateViewHolderFunc,
                OnBindViewHolderAction = OnBindViewHolderAction,
                OnViewDetachedAction = OnViewDetachedAction
            };
        }

        public override void OnStart()
        {
            base.OnStart();
            // View is the root returned by CreateView, so the monitor watches the size of the
            // whole fragment while it is started.
            StartSizeMonitor(View);
        }

        public override void OnStop()
        {
            base.OnStop();
            // Stopping here detaches SizeChanged, so no span recalculation runs while the fragment
            // is stopped; OnStart creates a fresh monitor.
            StopSizeMonitor();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // this will remove the native collection adapter/viewholders/views etc. preventing buggy layout issues
            RecyclerView.SetAdapter(null);
        }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
            // attachToRoot is false, so the view is returned for the caller to attach rather than
            // added to container here.
            var view = inflater.Inflate(Resource.Layout.TimeCardFragment, container, false);
            ProgressBar = view.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            WeekText = view.FindViewById<TextView>(Resource.Id.WeekText);
            PrevButton = view.FindViewById<ImageButton>(Resource.Id.PrevButton);
            NextButton = view.FindViewById<ImageButton>(Resource.Id.NextButton);
            ReloadButton = view.FindViewById<ImageButton>(Resource.Id.ReloadButton);
            EmployeeButton = view.FindViewById<ImageButton>(Resource.Id.EmployeeButton);
            RecyclerView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);
            LastUpdatedText = view.FindViewById<TextView>(Resource.Id.LastUpdatedText);

			// Each drawable is wrapped and mutated before tinting, so the button_tint colour list
			// applies only to this button's drawable and not to other users of the same drawable
			// resource.
			DrawableCompat.SetTintList(DrawableCompat.Wrap(PrevButton.Drawable).Mutate(), ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));
            DrawableCompat.SetTintList(DrawableCompat.Wrap(NextButton.Drawable).Mutate(), ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));
            DrawableCompat.SetTintList(DrawableCompat.Wrap(ReloadButton.Drawable).Mutate(), ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));
            DrawableCompat.SetTintList(DrawableCompat.Wrap(EmployeeButton.Drawable).Mutate(), ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));

            int spacing = Resources.GetDimensionPixelSize(Resource.Dimension.recycler_view_card_space);
            int elementWidth = Resources.GetDimensionPixelSize(Resource.Dimension.min_card_width);

            // The layout manager gets the minimum card width and the spacing. SizeChanged later
            // casts the RecyclerView's layout manager back to this type, so setting a different
            // layout manager type would make that cast throw.
            var gridLayoutManager = new DefaultStaggeredGridLayoutManager(elementWidth, spacing);
            var spacingDecoration = new FixedSpacingItemDecoration(spacing, gridLayoutManager, -1);

            RecyclerView.SetAdapter(_collectionAdapter);
            RecyclerView.SetLayoutManager(gridLayoutManager);
		    RecyclerView.AddItemDecoration(spacingDecoration);

            return view;
        }

		protected override void Bind()
		{
			base.Bind();

			// One-way bindings: the view model pushes values into the widgets, never the reverse.
			B(this.OneWayBind(ViewModel, vm => vm.WeekDescription, v => v.WeekText.Text));
            B(this.OneWayBind(ViewModel, vm => vm.CanShowPreviousWeek, v => v.PrevButton.Visibility));
            B(this.OneWayBind(ViewModel, vm => vm.CanShowNextWeek, v => v.NextButton.Visibility));
			B(this.OneWayBind(ViewModel, vm => vm.CanShowEmployeeMenu, v => v.EmployeeButton.Visibility, null, new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            // IsLoading drives the progress bar's visibility and, through BoolToInvertedConverter,
            // the Enabled state of all four buttons.
            B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ProgressBar.Visibility));
            B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.PrevButton.Enabled, null, new BoolToInvertedConverter()));
            B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.NextButton.Enabled, null, new BoolToInvertedConverter()));
            B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ReloadButton.Enabled, null, new BoolToInvertedConverter()));
            B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.EmployeeButton.Enabled, null, new BoolToInvertedConverter()));

            // A tap on each button runs the matching command of the view model.
            B(this.BindCommand(ViewModel, vm => vm.ReloadCommand, v => v.ReloadButton));
            B(this.BindCommand(ViewModel, vm => vm.ShowPreviousWeekCommand, v => v.PrevButton));
            B(this.BindCommand(ViewModel, vm => vm.ShowNextWeekCommand, v => v.NextButton));
            B(this.BindCommand(ViewModel, vm => vm.ChooseEmployeeCommand, v => v.EmployeeButton));
            // Subscribed here and removed in Unbind. With C# events, a second Bind without an
            // Unbind would add the handler twice and refresh the list twice per change.
            _collectionAdapter.CollectionChanged += CollectionChanged;
        }

		protected override void Unbind()
		{
			base.Unbind();
			_collectionAdapter.CollectionChanged -= CollectionChanged;
        }

        private void CollectionChanged(object sender, CollectionChangedEventArgs args) 
        {
            // Rebinds the whole list rather than a changed range, because the event arguments are
            // not inspected.
            RecyclerView.GetAdapter().NotifyDataSetChanged();
        }

		public int GetItemViewTypeFunc(int position)
        {
            // There is a single view type, so OnCreateViewHolderFunc can ignore viewType and
            // always build the same card.
            return 0;
        }

        /// <summary>
        /// Uses the Context of the fragment's root view, so it can run only after CreateView has
        /// produced View.
        /// </summary>
        private RecyclerView.ViewHolder OnCreateViewHolderFunc(ViewGroup parent, int viewType)
            => new TimeCardItemViewHolder(new TimeCardItemView(View.Context, parent));

        private void OnBindViewHolderAction(RecyclerView.ViewHolder holder, int position)
        {
            // position comes from the adapter built over ViewModel and indexes Items directly, so
            // it must lie within the range of Items.
            TimeCardItem item = ViewModel.Items[position];
            var itemHolder = (TimeCardItemViewHolder)holder;
            var itemView = itemHolder.TimeCardItemView;
            // false hides the problem icons on this screen; the day cards log their taps under the
            // time card feature.
            itemView.Update(item, false, AnalyticsService.Feature.TimeCard);
        }

        private void OnViewDetachedAction(RecyclerView.ViewHolder viewHolder)
        {
            // Do nothing.
        }

        private void StartSizeMonitor(View view)
        {
            // Stopping first keeps at most one monitor alive and SizeChanged subscribed once, even
            // if OnStart runs twice without an OnStop.
            StopSizeMonitor();
            _viewSizeChangeMonitor = new ViewSizeChangeMonitor(view);
            _viewSizeChangeMonitor.SizeChanged += SizeChanged;
            _viewSizeChangeMonitor.Start();
        }

        private void StopSizeMonitor()
        {
            if (_viewSizeChangeMonitor != null)
            {
                _viewSizeChangeMonitor.Stop();
                _viewSizeChangeMonitor.SizeChanged -= SizeChanged;
                _viewSizeChangeMonitor = null;
            }
        }

        private void SizeChanged(object sender, ViewSizeChangeMonitor.SizeChangedEventArgs e)
        {
            var layoutManager = (DefaultStaggeredGridLayoutManager)RecyclerView.GetLayoutManager();
            // The span count is recomputed from the new size. NotifyDataSetChanged below then
            // rebinds all cards so they lay out under the new span count.
            layoutManager.UpdateSpanCount(e.Width, e.Height);

            RecyclerView.GetAdapter().NotifyDataSetChanged();
        }

        /// <summary>
        /// Export publishes these overrides to Java under the given names; each one only forwards
        /// to the base implementation.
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

        public class TimeCardItemViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Kept so that binding can call Update on the wrapper instead of looking up its
            /// subviews again.
            /// </summary>
            public TimeCardItemView TimeCardItemView { get; }

            /// <summary>
            /// The holder's itemView is the inflated card root, not the wrapper object itself.
            /// </summary>
            public TimeCardItemViewHolder(TimeCardItemView view) : base(view.View)
            {
                TimeCardItemView = view;
            }
        }
    }
}
