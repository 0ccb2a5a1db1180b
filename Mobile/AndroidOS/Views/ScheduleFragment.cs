/*
 * Hosts the schedule screen. It shows a RecyclerView of employee cards over ScheduleViewModel,
 * plus a date label, a progress bar, and reload and employee buttons bound through ReactiveUI. The
 * adapter is created in OnCreate and attached in CreateView. Each item is a ScheduleEmployeeView
 * whose callbacks point back to this fragment, so clock-in and shift-details taps from nested day
 * and shift rows arrive here and run view-model commands. A size monitor runs between OnStart and
 * OnStop. Resizes and collection changes both lead to a full rebind of the list.
 */
using System;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fabric.Services;
using Fabric.ViewModels;
using Fabric.ViewModels.Schedule;
using Java.Interop;
using Mobile.Shared;
using Mobile.Shared.ValueConverters;
using ReactiveUI;

namespace Mobile.AndroidOS.Views
{
[Android.Runtime.Register("mobile.androidos.views.ScheduleFragment")]
public class ScheduleFragment : BaseFragment<ScheduleViewModel>, IClockInCallback, IShiftDetailsCallback
{
	/// <summary>
	/// Built in OnCreate, which must run before CreateView hands it to the RecyclerView.
	/// </summary>
	RecyclerViewViewModelAdapter<ScheduleEmployeeModel> _collectionAdapter;
	ViewSizeChangeMonitor _viewSizeChangeMonitor;

	public override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);

		// The adapter delegates view type, holder creation and binding to the methods below.
		_collectionAdapter = new RecyclerViewViewModelAdapter<ScheduleEmployeeModel>(ViewModel)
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
		// Watches the fragment's root view, which exists once the view is created.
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

		// Clears the adapter from the RecyclerView, so the list no longer holds it after the
		// fragment is destroyed.
		RecyclerView.SetAdapter(null);
	}

	RecyclerView RecyclerView { get; set; }
	ProgressBar ProgressBar { get; set; }
	ImageButton ReloadButton { get; set; }
	ImageButton EmployeeButton { get; set; }
	TextView DateRangeLabel { get; set; }

	protected override View CreateView(LayoutInflater inflater, ViewGroup container)
	{
		var view = inflater.Inflate(Resource.Layout.ScheduleFragment, container, false);

		RecyclerView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);
		ProgressBar = view.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
		ReloadButton = view.FindViewById<ImageButton>(Resource.Id.ReloadButton);
		EmployeeButton = view.FindViewById<ImageButton>(Resource.Id.EmployeeButton);
		DateRangeLabel = view.FindViewById<TextView>(Resource.Id.DateRangeLabel);

		// Each button gets its own mutated drawable, so its tint list follows that button's state,
		// such as the disabled state during loading.
		DrawableCompat.SetTintList(DrawableCompat.Wrap(ReloadButton.Drawable).Mutate(), ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));
		DrawableCompat.SetTintList(DrawableCompat.Wrap(EmployeeButton.Drawable).Mutate(), ContextCompat.GetColorStateList(Context, Resource.Drawable.button_tint));

		var spacing = Resources.GetDimensionPixelSize(Resource.Dimension.recycler_view_card_space);
		var cardMinWidth = Resources.GetDimensionPixelSize(Resource.Dimension.min_card_width);
		// Built from the minimum card width and spacing read from dimension resources; SizeChanged
		// later asks it to recompute the span count.
		var layoutManager = new DefaultStaggeredGridLayoutManager(cardMinWidth, spacing);
		// The decoration uses the same spacing value and layout manager as the grid, so the gaps
		// match the columns.
		var spacingDecoration = new FixedSpacingItemDecoration(spacing, layoutManager);

		RecyclerView.SetAdapter(_collectionAdapter);
		RecyclerView.SetLayoutManager(layoutManager);
		RecyclerView.AddItemDecoration(spacingDecoration);

		return view;
	}

	protected override void Bind()
	{
		base.Bind();

		B(this.OneWayBind(ViewModel, vm => vm.DateRangeText, v => v.DateRangeLabel.Text));
		B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ProgressBar.Visibility));
		// The inverted converter disables the reload and employee buttons while loading: IsLoading
		// true gives Enabled false.
		B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.ReloadButton.Enabled, vmToViewConverterOverride: new BoolToInvertedConverter()));
		B(this.OneWayBind(ViewModel, vm => vm.IsLoading, v => v.EmployeeButton.Enabled, vmToViewConverterOverride: new BoolToInvertedConverter()));

		B(this.BindCommand(ViewModel, vm => vm.ReloadCommand, v => v.ReloadButton));
		B(this.BindCommand(ViewModel, vm => vm.ChooseEmployeesCommand, v => v.EmployeeButton));

		// Added here and removed in Unbind; the pair must stay balanced, or each change would
		// trigger extra rebinds.
		_collectionAdapter.CollectionChanged += CollectionChanged;
	}

	protected override void Unbind()
	{
		base.Unbind();
		_collectionAdapter.CollectionChanged -= CollectionChanged;
	}

	void CollectionChanged(object sender, Fabric.ViewModels.CollectionChangedEventArgs args)
	{
		// Every change rebinds the whole list, whatever the change was.
		RecyclerView.GetAdapter().NotifyDataSetChanged();
	}

	public int GetItemViewTypeFunc(int position)
	{
		// There is a single view type, so every holder is an employee card.
		return 0;
	}


	RecyclerView.ViewHolder OnCreateViewHolderFunc(ViewGroup parent, int viewType)
	{
		// The fragment is the callback target, so nested taps reach the commands below.
		var view = new ScheduleEmployeeView(View.Context, parent) {ClockInCallback = this, ShiftDetailsCallback = this};
		return new ScheduleDayViewHolder(view);
	}

	void OnBindViewHolderAction(RecyclerView.ViewHolder holder, int position)
	{
		// The position indexes ViewModel.Items directly, so the adapter's count has to match that
		// list.
		var item = ViewModel.Items[position];

		// The cast holds because OnCreateViewHolderFunc only ever creates ScheduleDayViewHolder.
		var typedHolder = (ScheduleDayViewHolder) holder;
		var view = typedHolder.ScheduleEmployeeView;
		view.Update(item);
	}

	void OnViewDetachedAction(RecyclerView.ViewHolder viewHolder)
	{
	}

	void StartSizeMonitor(View view)
	{
		// Stops any earlier monitor first, so only one SizeChanged subscription is live.
		StopSizeMonitor();
		_viewSizeChangeMonitor = new ViewSizeChangeMonitor(view);
		_viewSizeChangeMonitor.SizeChanged += SizeChanged;
		_viewSizeChangeMonitor.Start();
	}

	void StopSizeMonitor()
	{
		if (_viewSizeChangeMonitor != null)
		{
			_viewSizeChangeMonitor.Stop();
			_viewSizeChangeMonitor.SizeChanged -= SizeChanged;
			// Clearing the field makes a second call do nothing.
			_viewSizeChangeMonitor = null;
		}
	}

	void SizeChanged(object sender, ViewSizeChangeMonitor.SizeChangedEventArgs e)
	{
		var layoutManager = (DefaultStaggeredGridLayoutManager) RecyclerView.GetLayoutManager();
		// The span count is derived from the new size, and the rebind then lays the cards out in
		// the new columns.
		layoutManager.UpdateSpanCount(e.Width, e.Height);

		RecyclerView.GetAdapter().NotifyDataSetChanged();
	}

	public void OnClockInPressed(string locationName, Guid locationId, string costCodeName, Guid costCodeId)
	{
		// Packs the location and cost code from the shift row into ClockInParameters for the
		// view-model command.
		ViewModel.ClockInCommand.Execute(new ClockInParameters()
		{
			LocationName = locationName,
			LocationId = locationId,
			CostCodeName = costCodeName,
			CostCodeId = costCodeId
		});
	}

	public void OnShiftDetailsPressed(ShiftDetailsParameters shiftDetailsParameters)
	{
		ViewModel.ShowDetailsCommand.Execute(shiftDetailsParameters);
	}

	/// <summary>
	/// Export publishes these methods to Java under the given names; each one only forwards to the
	/// base class.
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
	/// Despite its name, this holder wraps a whole employee card, not a single day.
	/// </summary>
	public class ScheduleDayViewHolder : RecyclerView.ViewHolder
	{
		public ScheduleEmployeeView ScheduleEmployeeView { get; }

		public ScheduleDayViewHolder(ScheduleEmployeeView view) : base(view.View)
		{
			ScheduleEmployeeView = view;
		}
	}
}
}
