/*
 * Shows one collection's detail screen: a fixed header of timestamp, job clock name, battery
 * status and record count with their headings, then a scrolling list of title and subtitle rows
 * with an empty-state message. CreateView inflates the layout, caches each widget and wires a
 * RecyclerView adapter whose callbacks build rows and fill them from ViewModel.Items. Bind then
 * copies view-model values into the cached widgets through one-way ReactiveUI bindings, so it
 * relies on CreateView having filled those properties first. The exported overrides let Java code
 * reach the base behaviour under fixed names.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Interop;
using ReactiveUI;
using Fabric.ViewModels;

namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// The Register attribute fixes the Java class name, so layouts or Java code can refer to this
    /// fragment by that lowercase package path.
    /// </summary>
    [global::Android.Runtime.Register("mobile.androidos.views.CollectionDetailFragment")]
    public class CollectionDetailFragment : BaseFragment<CollectionDetailViewModel>
    {
        /// <summary>
        /// Widget references are looked up once in CreateView and kept for the bindings. Each stays
        /// null until CreateView has run.
        /// </summary>
        TextView TimestampTextView { get; set; }
        TextView JobClockNameTextView { get; set; }
        TextView BatteryStatusTextView { get; set; }
        TextView RecordCountTextView { get; set; }
        RecyclerView ItemsRecyclerView { get; set; }
        TextView EmptyTextView { get; set; }

        /// <summary>
        /// These heading labels take their text from the view model rather than from the layout.
        /// </summary>
        TextView DateHeadingTextView { get; set; }
        TextView BatteryHeadingTextView { get; set; }
        TextView CollectedHeadingTextView { get; set; }
        TextView RecordsHeadingTextView { get; set; }

        RecyclerViewViewModelAdapter<CollectionDetailItem> CollectionDetailViewAdapter { get; set; }

        protected override View CreateView(LayoutInflater inflater, ViewGroup container)
        {
            // Passing false for attachToRoot gives the view the container's layout parameters but
            // leaves attaching it to the caller.
            var view = inflater.Inflate(Resource.Layout.CollectionDetailFragment, container, false);
            TimestampTextView = view.FindViewById<TextView>(Resource.Id.TimestampTextView);
            JobClockNameTextView = view.FindViewById<TextView>(Resource.Id.JobClockNameTextView);
            BatteryStatusTextView = view.FindViewById<TextView>(Resource.Id.BatteryStatusTextView);
            RecordCountTextView = view.FindViewById<TextView>(Resource.Id.RecordCountTextView);
            ItemsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.ItemsRecyclerView);
            EmptyTextView = view.FindViewById<TextView>(Resource.Id.EmptyTextView);

            DateHeadingTextView = view.FindViewById<TextView>(Resource.Id.DateHeadingTextView);
            BatteryHeadingTextView = view.FindViewById<TextView>(Resource.Id.BatteryHeadingTextView);
            CollectedHeadingTextView = view.FindViewById<TextView>(Resource.Id.CollectedHeadingTextView);
            RecordsHeadingTextView = view.FindViewById<TextView>(Resource.Id.RecordsHeadingTextView);

            // The adapter is configured with delegates instead of being subclassed. Every row
            // reports view type 0, so all rows share the CollectionDetailRow layout and any
            // recycled holder can be reused for any position.
            CollectionDetailViewAdapter = new RecyclerViewViewModelAdapter<CollectionDetailItem>(ViewModel)
            {
                OnBindViewHolderAction = CollectionItemViewHolderAction,
                OnCreateViewHolderFunc = CreateCollectionItemViewHolderFunc,
                GetItemViewTypeFunc = x => 0
            };

            // A LinearLayoutManager built with only a context lays rows out vertically. The
            // divider reads that same orientation so the separators fall between rows.
            var layoutManager = new LinearLayoutManager(Context);
            ItemsRecyclerView.SetLayoutManager(layoutManager);
            ItemsRecyclerView.SetAdapter(CollectionDetailViewAdapter);

            var dividerItemDecoration = new DividerItemDecoration(Context, layoutManager.Orientation);
            ItemsRecyclerView.AddItemDecoration(dividerItemDecoration);

            return view;
        }

        protected override void Bind()
        {
            // The base bindings are set up before the ones this screen adds.
            base.Bind();
            B(this.OneWayBind(ViewModel, vm => vm.EmptyMessage, v => v.EmptyTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.IsItemsListEmpty, v => v.EmptyTextView.Visibility));
            B(this.OneWayBind(ViewModel, vm => vm.Timestamp, v => v.TimestampTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.JobClockName, v => v.JobClockNameTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.BatteryStatus, v => v.BatteryStatusTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.RecordCount, v => v.RecordCountTextView.Text));

            // The headings are bound the same way as the values, so their wording comes from the
            // view model.
            B(this.OneWayBind(ViewModel, vm => vm.DateHeadingText, v => v.DateHeadingTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.BatteryHeadingText, v => v.BatteryHeadingTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.CollectedHeadingText, v => v.CollectedHeadingTextView.Text));
            B(this.OneWayBind(ViewModel, vm => vm.RecordsHeadingText, v => v.RecordsHeadingTextView.Text));
        }

        private RecyclerView.ViewHolder CreateCollectionItemViewHolderFunc(ViewGroup parent, int viewType)
        {
            // The adapter calls this when it needs a new row. viewType can be ignored because
            // GetItemViewTypeFunc always yields 0.
            var view = LayoutInflater.From(Context).Inflate(Resource.Layout.CollectionDetailRow, parent, false);
            return new CollectionDetailItemViewHolder(view);
        }

        private void CollectionItemViewHolderAction(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as CollectionDetailItemViewHolder;
            // The item is read by position at bind time, so a row shows whatever the list holds at
            // that index when RecyclerView asks; for example, position 3 shows Items[3].
            var collectionItem = ViewModel.Items[position];
            viewHolder.Update(collectionItem);
        }

        /// <summary>
        /// These three overrides only delegate to the base. The Export attributes publish them to
        /// Java as viewModelId, screenDismissed and backPressed.
        /// </summary>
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

        /// <summary>
        /// Holds one row's title and subtitle views, so they are found once per inflated row rather
        /// than on every bind.
        /// </summary>
        public class CollectionDetailItemViewHolder : RecyclerView.ViewHolder
        {
            public CollectionDetailItem CollectionItemView { get; private set; }
            public TextView TitleTextView { get; private set; }
            public TextView SubtitleTextView { get; private set; }

            public CollectionDetailItemViewHolder(View view) : base(view)
            {
                TitleTextView = view.FindViewById<TextView>(Resource.Id.TitleTextView);
                SubtitleTextView = view.FindViewById<TextView>(Resource.Id.SubtitleTextView);
            }

            /// <summary>
            /// Both texts are overwritten on each call, which replaces the values left from the
            /// previous item when the holder is recycled.
            /// </summary>
            public void Update(CollectionDetailItem item)
            {
                TitleTextView.Text = item.Title;
                SubtitleTextView.Text = item.Subtitle;
            }
        }
    }
}
