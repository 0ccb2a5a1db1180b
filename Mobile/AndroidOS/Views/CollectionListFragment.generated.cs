/*
 * Shows a list of collections with an image, title and subtitle per row, switching to an empty
 * message when there are none. CreateView inflates the layout and wires an adapter whose callbacks
 * create rows and fill them from ViewModel.Items. Tapping a row runs ShowItemCommand with the item
 * that row last displayed. Bind sets up the visibility and text bindings and subscribes to the
 * adapter's CollectionChanged so that any change redraws the list; Unbind removes that
 * subscription. Bind therefore depends on CreateView having created the adapter.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Fabric.ViewModels;
using Java.Interop;
using Mobile.AndroidOS.ValueConverters;
using ReactiveUI;
using static Android.Widget.TextView;

namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// Register gives this fragment a fixed Java class name.
    /// </summary>
    [global::Android.Runtime.Register("mobile.androidos.views.CollectionListFragment")]

    public class CollectionListFragment : BaseFragment<CollectionListViewModel>
    {
        RecyclerView ItemsRecyclerView { get; set; }
        TextView EmptyTextView { get; set; }
        RecyclerViewViewModelAdapter<CollectionListItem> CollectionListViewAdapter { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The inherited _alwaysUpdate flag is turned on after the base OnCreate has run.
            _alwaysUpdate = true;
        }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = inflater.Inflate(Resource.Layout.CollectionListFragment, container, false);
            ItemsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.ItemsRecyclerView);
            EmptyTextView = view.FindViewById<TextView>(Resource.Id.EmptyTextView);

            // Every row reports view type 0, so all rows use the CollectionListRow layout and
            // holders can be recycled across any position.
            CollectionListViewAdapter = new RecyclerViewViewModelAdapter<CollectionListItem>(ViewModel)
            {
                OnBindViewHolderAction = OnBindViewHolderAction,
                OnCreateViewHolderFunc = CreateCollectionItemViewHolderFunc,
                GetItemViewTypeFunc = x => 0
            };

            var layoutManager = new LinearLayoutManager(Context);
            ItemsRecyclerView.SetLayoutManager(layoutManager);
            ItemsRecyclerView.SetAdapter(CollectionListViewAdapter);

            // The divider follows the layout manager's vertical orientation, so separators are
            // drawn between rows.
            var dividerItemDecoration = new DividerItemDecoration(Context, layoutManager.Orientation);
            ItemsRecyclerView.AddItemDecoration(dividerItemDecoration);

            return view;
        }

        protected override void Bind()
        {
            base.Bind();
            B(this.OneWayBind(ViewModel, vm => vm.EmptyMessage, v => v.EmptyTextView.Text));
            // The two visibility bindings use the same converter type with its two states in
            // swapped order, so the empty message and the list react in opposite ways to one
            // IsItemsListEmpty value.
            B(this.OneWayBind(ViewModel, vm => vm.IsItemsListEmpty, v => v.EmptyTextView.Visibility, vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Gone, ViewStates.Visible)));
            B(this.OneWayBind(ViewModel, vm => vm.IsItemsListEmpty, v => v.ItemsRecyclerView.Visibility, vmToViewConverterOverride: new BoolToViewStatesConverter(ViewStates.Visible, ViewStates.Gone)));

            // Each += adds another handler. Without the matching removal in Unbind, a later Bind
            // would refresh the list once for every extra subscription.
            CollectionListViewAdapter.CollectionChanged += CollectionChanged;
        }

        protected override void Unbind()
        {
            base.Unbind();
            CollectionListViewAdapter.CollectionChanged -= CollectionChanged;
        }

        private RecyclerView.ViewHolder CreateCollectionItemViewHolderFunc(ViewGroup parent, int viewType)
        {
            // The row is inflated against the RecyclerView parent for its layout parameters but is
            // not attached here.
            var view = LayoutInflater.From(Context).Inflate(Resource.Layout.CollectionListRow, parent, false);
            var viewHolder = new CollectionListItemViewHolder(view);
            // The handler reads viewHolder.Item when the row is clicked, not when it is created.
            // After the holder is recycled, a tap therefore sends the item bound most recently.
            view.Click += (s, e) => ViewModel.ShowItemCommand.Execute(viewHolder.Item);
            return viewHolder;
        }

        private void OnBindViewHolderAction(RecyclerView.ViewHolder holder, int position)
        {
            // The item is taken from ViewModel.Items at the index RecyclerView is binding.
            var collectionItemView = ViewModel.Items[position];
            var viewHolder = holder as CollectionListItemViewHolder;
            viewHolder.Update(collectionItemView);
        }

        private void CollectionChanged(object sender, CollectionChangedEventArgs args)
        {
            // NotifyDataSetChanged redraws every visible row, whatever the event args describe.
            ItemsRecyclerView.GetAdapter().NotifyDataSetChanged();
        }

        [global::Java.Interop.Export("viewModelId")]
        public override string ViewModelId()
        {
            return base.ViewModelId();
        }

        [global::Java.Interop.Export("screenDismissed")]
        public override void ScreenDismissed(string screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }

        [global::Java.Interop.Export("backPressed")]
        public override bool BackPressed()
        {
            return base.BackPressed();
        }

        public class CollectionListItemViewHolder : RecyclerView.ViewHolder
        {
            public ImageView ImageView { get; private set; }
            public TextView TitleTextView { get; private set; }
            public TextView SubtitleTextView { get; private set; }
            /// <summary>
            /// Set by Update and read by the click handler attached in
            /// CreateCollectionItemViewHolderFunc.
            /// </summary>
            public CollectionListItem Item { get; set; }

            public CollectionListItemViewHolder(View view) : base(view)
            {
                ImageView = view.FindViewById<ImageView>(Resource.Id.ImageView);
                TitleTextView = view.FindViewById<TextView>(Resource.Id.TitleTextView);
                SubtitleTextView = view.FindViewById<TextView>(Resource.Id.SubtitleTextView);
            }

            public void Update(CollectionListItem item)
            {
                Item = item;
                var context = TitleTextView.Context;

                // The drawable is found by its name at each bind. Android's GetIdentifier returns
                // 0 when this package has no drawable with that name.
                var imageResource = context.Resources.GetIdentifier(item.ImageName, "drawable", context.PackageName);
                ImageView.SetImageResource(imageResource);
                TitleTextView.Text = item.Title;
                SubtitleTextView.Text = item.Subtitle;
            }
        }
    }
}
