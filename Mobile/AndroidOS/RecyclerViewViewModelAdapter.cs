/*
 * A RecyclerView adapter whose item count comes from a view model's Items collection. View typing,
 * holder creation and binding go to functions the caller assigns. Those three must be set before
 * the RecyclerView queries the adapter, while the detach action is optional.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Fabric.ViewModels;

namespace Mobile.AndroidOS
{
	public class RecyclerViewViewModelAdapter<T> : RecyclerView.Adapter
	{
		IListableViewModel<T> _viewModel;

		public Func<int, int>                                     GetItemViewTypeFunc    { get; set; }
		public Func<ViewGroup, int, RecyclerView.ViewHolder>      OnCreateViewHolderFunc { get; set; }
		public Action<RecyclerView.ViewHolder, int>               OnBindViewHolderAction { get; set; }
		public Action<RecyclerView.ViewHolder>                    OnViewDetachedAction   { get; set; }
		
		public event EventHandler<CollectionChangedEventArgs> CollectionChanged;

		public RecyclerViewViewModelAdapter(IListableViewModel<T> viewModel)
		{
			_viewModel = viewModel;

			// Only re-raises the collection's change events. The adapter itself does not notify
			// the RecyclerView, so a subscriber has to.
			_viewModel.Items.CollectionChanged += (sender, args) => { if (CollectionChanged != null) CollectionChanged(sender, args); };
		}

		public override int ItemCount => _viewModel.Items.Count;

		public override int GetItemViewType(int position)
		{
			if (GetItemViewTypeFunc == null) throw new ArgumentNullException();
			return GetItemViewTypeFunc(position);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			if (OnCreateViewHolderFunc == null) throw new ArgumentNullException();
			return OnCreateViewHolderFunc(parent, viewType);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (OnBindViewHolderAction == null) throw new ArgumentNullException();
			OnBindViewHolderAction(holder, position);
		}

		/// <summary>
		/// The base handler runs first. The holder is cast back because the override receives a
		/// plain Java object.
		/// </summary>
		public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
		{
			base.OnViewDetachedFromWindow(holder);
			if (OnViewDetachedAction != null)
			{
				OnViewDetachedAction((RecyclerView.ViewHolder)holder);
			}
		}
	}
}
