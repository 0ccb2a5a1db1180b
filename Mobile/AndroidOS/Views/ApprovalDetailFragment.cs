/*
 * Shows time card items in a staggered card grid, with a progress bar and week label bound to
 * ApprovalDetailViewModel. The adapter is built in OnCreate, attached in CreateView and detached
 * in OnDestroy. Its CollectionChanged event is subscribed in Bind and released in Unbind, and each
 * change rebinds the whole list. A size monitor runs between OnStart and OnStop and recalculates
 * the grid's span count whenever the fragment view is resized.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fabric.Services;
using Fabric.ViewModels;
using Java.Interop;
using ReactiveUI;
using System.Reactive.Linq;
using Mobile.AndroidOS.Utils;

namespace Mobile.AndroidOS.Views
{
	[Register("mobile.androidos.views.ApprovalDetailFragment")]
	public class ApprovalDetailFragment : BaseFragment<ApprovalDetailViewModel>
	{
		RecyclerViewViewModelAdapter<TimeCardItem> _collectionAdapter;
		public ProgressBar ProgressBar { get; private set; }
		public TextView WeekText { get; set; }
		public RecyclerView RecyclerView { get; private set; }
		ViewSizeChangeMonitor _viewSizeChangeMonitor;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			HasOptionsMenu = true;

			// Built here, before CreateView, so the adapter already exists when it is attached to
			// the RecyclerView; the four callbacks below supply the view type, holder creation and
			// binding.
			_collectionAdapter = new RecyclerViewViewModelAdapter<TimeCardItem>(ViewModel)
			{
				GetItemViewTypeFunc = GetItemViewTypeFunc,
				OnCreateViewHolderFunc = OnCreateViewHolderFunc,
				OnBindViewHolderAction = OnBindViewHolderAction,
				OnViewDetachedAction = OnViewDetachedAction
			};
		}

		public override void OnAttach(Android.Content.Context context)
		{
			base.OnAttach(context);

			// The close button is shown only when the host is an AppCompatActivity; other hosts
			// are left unchanged.
			if (context is AppCompatActivity activity)
			{
				activity.SupportActionBar.ShowCloseButton(Resources);
			}
		}

		public override void OnStart()
		{
			base.OnStart();

			StartSizeMonitor(View);
		}

		public override void OnStop()
		{
			base.OnStop();

			StopSizeMonitor();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			RecyclerView.SetAdapter(null);
		}

		protected override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			var view = inflater.Inflate(Resource.Layout.ApprovalDetailFragment, container, false);

			ProgressBar = view.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
			WeekText = view.FindViewById<TextView>(Resource.Id.WeekText);
			RecyclerView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);

			var space = Resources.GetDimensionPixelSize(Resource.Dimension.recycler_view_card_space);
			var cardWidth = Resources.GetDimensionPixelSize(Resource.Dimension.min_card_width);
			// The layout manager and the spacing decoration share the same pixel spacing value
			// read from resources.
			var layoutManager = new DefaultStaggeredGridLayoutManager(cardWidth, space);
			var spaceItemDecoration = new FixedSpacingItemDecoration(space, layoutManager, -1);

			RecyclerView.SetAdapter(_collectionAdapter);
			RecyclerView.SetLayoutManager(layoutManager);
			RecyclerView.AddItemDecoration(spaceItemDecoration);

			return view;
		}

		protected override void Bind()
		{
			base.Bind();

			B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ProgressBar.Visibility));
			B(this.OneWayBind(ViewModel, vm => vm.WeekText, v => v.WeekText.Text));
			// Must stay paired with the removal in Unbind; otherwise a repeated Bind would add the
			// handler again, and each change would notify the adapter more than once.
			_collectionAdapter.CollectionChanged += CollectionChanged;
		}

		protected override void Unbind()
		{
			base.Unbind();

			_collectionAdapter.CollectionChanged -= CollectionChanged;
		}

		private void CollectionChanged(object sender, CollectionChangedEventArgs args)
		{
			RecyclerView.GetAdapter().NotifyDataSetChanged();
		}

		public int GetItemViewTypeFunc(int position)
		{
			// Every row uses the same view type, which is why OnCreateViewHolderFunc ignores
			// viewType.
			return 0;
		}

		private RecyclerView.ViewHolder OnCreateViewHolderFunc(ViewGroup parent, int viewType)
		{
			// Uses the fragment's View context, so holders can only be created after CreateView
			// has produced the view.
			return new TimeCardFragment.TimeCardItemViewHolder(new TimeCardItemView(View.Context, parent));
		}

		private void OnBindViewHolderAction(RecyclerView.ViewHolder holder, int position)
		{
			TimeCardItem timeCardItem = ViewModel.Items[position];

			// This cast holds because OnCreateViewHolderFunc only ever creates this holder type.
			var vh_TimeCardItem = (TimeCardFragment.TimeCardItemViewHolder)holder;
			var timeCardItemView = vh_TimeCardItem.TimeCardItemView;

			timeCardItemView.Update(timeCardItem, true , AnalyticsService.Feature.ApprovalDetail);
		}

		private void OnViewDetachedAction(RecyclerView.ViewHolder viewHolder)
		{
		}

		private void StartSizeMonitor(View view)
		{
			// Stopping first keeps at most one monitor and one SizeChanged subscription alive if
			// OnStart runs again without OnStop.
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
			((DefaultStaggeredGridLayoutManager)(RecyclerView.GetLayoutManager())).UpdateSpanCount(e.Width, e.Height);
			// A full data-set change forces every card to be laid out again for the new span
			// count.
			RecyclerView.GetAdapter().NotifyDataSetChanged();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					// The home button dismisses through the view model, and the item is still
					// passed on to the base class, whose result is returned.
					ViewModel.DismissCommand.Execute(null);
					break;
			}

			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Export publishes these overrides to Java under the given names; each one just forwards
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
	}
}
