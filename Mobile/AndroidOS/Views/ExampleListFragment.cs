/*
 * Shows ExampleListViewModel.Items as a vertical list of plain text rows separated by dividers.
 * OnCreate builds a RecyclerViewViewModelAdapter that calls back into this fragment for view
 * types, holder creation and binding, and CreateView attaches it to the RecyclerView with a linear
 * layout manager. Bind subscribes to the adapter's CollectionChanged so any change refreshes the
 * whole list, and Unbind removes that subscription.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Fabric.ViewModels;
using Fabric.Extensions;

namespace Mobile.AndroidOS.Views
{
    [Android.Runtime.Register("mobile.androidos.views.ExampleListFragment")]
    public class ExampleListFragment : BaseFragment<ExampleListViewModel>
    {
        /// <summary>
        /// Keeps the row typed as a TextView, so binding can set its text directly.
        /// </summary>
        public class ExampleItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView ItemView { get; }

            public ExampleItemViewHolder(TextView view) : base(view)
            {
                ItemView = view;
            }
        }

        private RecyclerViewViewModelAdapter<ExampleItem> _collectionAdapter;
        private ViewSizeChangeMonitor _viewSizeChangeMonitor;

        public RecyclerView RecyclerView { get; private set; }

        /// <summary>
        /// The adapter is created before CreateView attaches it and before Bind subscribes to its
        /// CollectionChanged event.
        /// </summary>
        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _collectionAdapter = new RecyclerViewViewModelAdapter<ExampleItem>(ViewModel)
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
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override global::Android.Views.View CreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.ExampleListFragment, container, false);

            RecyclerView = view.FindViewById<RecyclerView>(Resource.Id.RecyclerView);

            var layoutManager = new LinearLayoutManager(Context);
            // The divider direction follows the layout manager's orientation, which is vertical by
            // default for LinearLayoutManager.
            var decoration = new DividerItemDecoration(Context, layoutManager.Orientation);
            

            RecyclerView.SetAdapter(_collectionAdapter);
            RecyclerView.SetLayoutManager(layoutManager);
            RecyclerView.AddItemDecoration(decoration);

            return view;
        }

        protected override void Bind()
        {
            base.Bind();

            _collectionAdapter.CollectionChanged += CollectionChanged;
        }

        protected override void Unbind()
        {
            base.Unbind();

            _collectionAdapter.CollectionChanged -= CollectionChanged;
        }

        /// <summary>
        /// Rebinds every row, whatever changed.
        /// </summary>
        private void CollectionChanged(System.Object sender, CollectionChangedEventArgs args)
        {
            RecyclerView.GetAdapter().NotifyDataSetChanged();
        }

        /// <summary>
        /// Every row shares view type 0, so any holder can be reused for any position.
        /// </summary>
        public int GetItemViewTypeFunc(int position)
        {
            return 0;
        }

        private RecyclerView.ViewHolder OnCreateViewHolderFunc(ViewGroup parent, int viewType)
        {
            // Each row is a bare TextView in the fragment's context, not inflated from a layout.
            return new ExampleItemViewHolder(new TextView(View.Context));
        }

        /// <summary>
        /// The cast always succeeds because OnCreateViewHolderFunc only creates
        /// ExampleItemViewHolder; the row shows the item's Value.
        /// </summary>
        private void OnBindViewHolderAction(RecyclerView.ViewHolder holder, int position)
        {
            var item = ViewModel.Items[position];
            var itemView = ((ExampleItemViewHolder)holder).ItemView;
            itemView.Text = item.Value;
        }

        private void OnViewDetachedAction(RecyclerView.ViewHolder viewHolder)
        {
            
        }

        /// <summary>
        /// Export exposes these forwarding overrides to Java under the given names.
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
