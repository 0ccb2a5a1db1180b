// Stand-in for the Android Support libraries and ReactiveUI.AndroidSupport: fragments and dialog
// fragments with the lifecycle calls the host makes, activities with an action bar, recycler views
// that build their rows from the adapter, snackbars, and the compat helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.Res
{
    public class ResourcesTheme : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.App
{
    public class FragmentActivity : global::Android.App.Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }
    }

    /// <summary>
    /// Shows fragments on its activity and runs their lifecycle: attach, create, create view,
    /// start and the options menu on Add; stop, destroy view and destroy on Remove.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<(Fragment Fragment, string Tag)> _fragments = new List<(Fragment, string)>();

        public FragmentManager(FragmentActivity activity) { Activity = activity; }

        public FragmentActivity Activity { get; }

        public IReadOnlyList<Fragment> Fragments { get { lock (_fragments) return _fragments.Select(f => f.Fragment).ToList(); } }

        public Fragment FindFragmentByTag(string tag) { lock (_fragments) return _fragments.LastOrDefault(f => f.Tag == tag).Fragment; }

        public void Add(Fragment fragment, string tag)
        {
            lock (_fragments) _fragments.Add((fragment, tag));
            fragment.FragmentManager = this;
            fragment.OnAttach(Activity);
            fragment.OnCreate(null);
            var view = fragment.OnCreateView(LayoutInflater.From(Activity), Activity.ContentView, null);
            fragment.View = view;
            if (view != null) Activity.ContentView.AddView(view);
            fragment.OnStart();
            if (fragment.HasOptionsMenu) fragment.OnCreateOptionsMenu(fragment.OptionsMenu, new MenuInflater());
            // The first layout pass comes once the fragment has started, as on a device.
            view?.Layout(Resources.ScreenWidth, Resources.ScreenHeight);
            ViewTreeObserver.Window.DispatchOnGlobalLayout();
        }

        public void Remove(Fragment fragment)
        {
            lock (_fragments) _fragments.RemoveAll(f => f.Fragment == fragment);
            fragment.OnStop();
            fragment.OnDestroyView();
            if (fragment.View != null) Activity.ContentView.RemoveView(fragment.View);
            fragment.OnDestroy();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Bundle Arguments { get; set; }

        public bool RetainInstance { get; set; }

        public bool HasOptionsMenu { get; set; }

        public bool IsMenuVisible { get; private set; } = true;

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentActivity Activity => FragmentManager?.Activity;

        public Context Context => Activity;

        public Resources Resources => Activity.Resources;

        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        public Views.View View { get; internal set; }

        /// <summary>
        /// The options menu the fragment put on the action bar.
        /// </summary>
        public OptionsMenu OptionsMenu { get; } = new OptionsMenu();

        public virtual void OnAttach(Context context) { }

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnStart() { }

        public virtual void OnStop() { }

        public virtual void OnDestroyView() { }

        public virtual void OnDestroy() { }

        public virtual void OnSaveInstanceState(Bundle outState) { }

        public virtual void SetMenuVisibility(bool menuVisible) => IsMenuVisible = menuVisible;

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    }

    public class DialogFragment : Fragment
    {
        public bool Cancelable { get; set; } = true;

        /// <summary>
        /// The fragment's view goes into the activity's content view, not a dialog window as on
        /// Android, and Cancelable is never read.
        /// </summary>
        public void Show(FragmentManager manager, string tag) => manager.Add(this, tag);

        public void Dismiss() => FragmentManager.Remove(this);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id) => new ResourceDrawable(id);

        public static int GetColor(Context context, int id) => Resources.Color(id);

        /// <summary>
        /// A colour, or the list's colour for the default state: the last item of the selector.
        /// </summary>
        public static ColorStateList GetColorStateList(Context context, int id)
        {
            if (Resources.Resolve(id).Type == "color") return new ColorStateList(Resources.Color(id));
            var android = XNamespace.Get("http://schemas.android.com/apk/res/android");
            var item = Resources.File(id).Root.Elements("item").Last();
            return new ColorStateList(Resources.Color((string)item.Attribute(android + "color")));
        }

        public static global::Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
            => global::Android.App.Application.GrantedPermissions.Contains(permission) ? global::Android.Content.PM.Permission.Granted : global::Android.Content.PM.Permission.Denied;
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        public static Drawable GetDrawable(Resources res, int id, ResourcesTheme theme) => new ResourceDrawable(id);

        public static int GetColor(Resources res, int id, ResourcesTheme theme) => Resources.Color(id);
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable) => drawable;

        public static void SetTint(global::Android.Graphics.Drawables.Drawable drawable, int tint) => drawable.Tint = new Color(tint);

        public static void SetTintList(global::Android.Graphics.Drawables.Drawable drawable, ColorStateList tint) => drawable.Tint = tint?.DefaultColor;
    }
}

namespace Android.Support.V4.View
{
    public static class ViewCompat
    {
        public static void SetBackgroundTintList(Views.View view, ColorStateList tintList) => view.Background?.SetColorFilter(tintList.DefaultColor, PorterDuff.Mode.SrcAtop);
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : V4.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();
    }

    public class ActionBar : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing; no action bar is shown, and the indicator below is dropped too.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }

        public void SetHomeAsUpIndicator(Drawable indicator) { }
    }

    public class AlertDialog : Java.Lang.Object
    {
        public string Title { get; private set; }

        public string Message { get; private set; }

        public class Builder
        {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) { }

            /// <summary>
            /// Cancelable and both buttons are dropped, so their handlers are never called, unlike
            /// Android's dialog, which calls them on a click.
            /// </summary>
            public Builder SetCancelable(bool cancelable) => this;

            public Builder SetTitle(string title) { _dialog.Title = title; return this; }

            public Builder SetMessage(string message) { _dialog.Message = message; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this;

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => this;

            /// <summary>
            /// Returns the dialog holding its title and message; nothing is shown on screen.
            /// </summary>
            public AlertDialog Show() => _dialog;
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        public AppCompatImageButton(Context context, Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, Util.IAttributeSet attrs) : base(context, attrs) { }

        public float Radius { get; set; }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) { }
        public int Orientation { get; set; } = Vertical;
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;

        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }

        public int SpanCount { get; set; }

        public int Orientation { get; set; }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public DividerItemDecoration(Context context, int orientation) { }
    }

    /// <summary>
    /// Shows a row for each item of its adapter, made again whenever the adapter says its data
    /// changed.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        private Adapter _adapter;
        private LayoutManager _layoutManager;
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, Util.IAttributeSet attrs) : base(context, attrs) { }

        public void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            _adapter = adapter;
            _adapter?.Attach(this);
            Rebuild();
        }

        public Adapter GetAdapter() => _adapter;

        public void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        public LayoutManager GetLayoutManager() => _layoutManager;

        /// <summary>
        /// Decorations are dropped, so no dividers or offsets are applied.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) { }

        public int GetChildAdapterPosition(Views.View child) { lock (TreeLock) return _holders.FindIndex(h => h.ItemView == child); }

        /// <summary>
        /// Layout position is the adapter position here, since the rows are always rebuilt at once.
        /// </summary>
        public int GetChildLayoutPosition(Views.View child) => GetChildAdapterPosition(child);

        /// <summary>
        /// A layout pass reads the adapter again when its count no longer matches the rows shown.
        /// </summary>
        public override void Layout(int width, int height)
        {
            int shown;
            lock (TreeLock) shown = _holders.Count;
            if (_adapter != null && _adapter.ItemCount != shown) Rebuild();
            base.Layout(width, height);
        }

        /// <summary>
        /// Every row is created and bound again from scratch, one holder per item, with no reuse of
        /// old holders; Android's RecyclerView recycles holders and binds only the rows in view.
        /// </summary>
        internal void Rebuild()
        {
            List<ViewHolder> old;
            lock (TreeLock)
            {
                old = _holders.ToList();
                _holders.Clear();
            }
            foreach (var holder in old) _adapter?.OnViewDetachedFromWindow(holder);
            RemoveAllViews();
            if (_adapter == null) return;
            for (int position = 0; position < _adapter.ItemCount; position++)
            {
                var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(position));
                _adapter.OnBindViewHolder(holder, position);
                lock (TreeLock) _holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _views = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }

            public void NotifyDataSetChanged()
            {
                List<RecyclerView> views;
                lock (_views) views = _views.ToList();
                foreach (var view in views) view.Rebuild();
            }

            internal void Attach(RecyclerView view) { lock (_views) _views.Add(view); }

            internal void Detach(RecyclerView view) { lock (_views) _views.Remove(view); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Views.View itemView) { ItemView = itemView; }

            public Views.View ItemView { get; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public int PaddingLeft { get; set; }
            public int PaddingTop { get; set; }
            public int PaddingRight { get; set; }
            public int PaddingBottom { get; set; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, Views.View view, RecyclerView parent, State state) { }
        }

        public class State : Java.Lang.Object
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class Snackbar : Java.Lang.Object
    {
        private Snackbar(Views.View view, string text) { View = view; Text = text; }

        /// <summary>
        /// Raised for each snackbar shown.
        /// </summary>
        public static event EventHandler<Snackbar> Shown;

        public Views.View View { get; }

        public string Text { get; }

        /// <summary>
        /// The duration is ignored.
        /// </summary>
        public static Snackbar Make(Views.View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text.ToString());

        /// <summary>
        /// The action and its click handler are dropped.
        /// </summary>
        public Snackbar SetAction(string text, Action<Views.View> clickHandler) => this;

        /// <summary>
        /// The callback is dropped, so OnDismissed is never called.
        /// </summary>
        public Snackbar SetCallback(Callback callback) => this;

        /// <summary>
        /// Nothing is displayed: showing only raises Shown with a null sender.
        /// </summary>
        public void Show() => Shown?.Invoke(null, this);

        public abstract class Callback : Java.Lang.Object
        {
            public virtual void OnDismissed(Snackbar transientBottomBar, int e) { }
        }
    }
}

namespace ReactiveUI.AndroidSupport
{
    /// <summary>
    /// A fragment that is a ReactiveUI view. Loading it makes ReactiveUI's main thread the calling
    /// thread, as the Android platform does with its main looper.
    /// </summary>
    public class ReactiveFragment : global::Android.Support.V4.App.Fragment, INotifyPropertyChanged
    {
        static ReactiveFragment()
        {
            RxApp.MainThreadScheduler = Scheduler.Immediate;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public class ReactiveFragment<TViewModel> : ReactiveFragment, IViewFor<TViewModel> where TViewModel : class
    {
        private TViewModel _viewModel;

        public TViewModel ViewModel
        {
            get => _viewModel;
            set { _viewModel = value; OnPropertyChanged(); }
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel)value;
        }
    }

    public class ReactiveDialogFragment<TViewModel> : global::Android.Support.V4.App.DialogFragment, IViewFor<TViewModel>, INotifyPropertyChanged where TViewModel : class
    {
        private TViewModel _viewModel;

        static ReactiveDialogFragment()
        {
            RxApp.MainThreadScheduler = Scheduler.Immediate;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TViewModel ViewModel
        {
            get => _viewModel;
            set { _viewModel = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ViewModel))); }
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel)value;
        }
    }
}
