// Stand-in for the Android host (Mono.Android): views are plain objects holding what the app sets
// and reads (text, visibility, enabled, colour, drawable, children). Clicks and touches are raised
// by the host, property changes are told to bindings, and animations end at once.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Views here are plain objects whose setters raise PropertyChanged for bindings. Clicks and
    /// touches arrive through PerformClick and DispatchTouchEvent. Layout sizes a view and then
    /// each of its children at the same size. A group's child list is only read or changed under
    /// TreeLock.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        AtMost = int.MinValue,
        Exactly = 0x40000000
    }

    public interface IViewParent : Runtime.IJavaObject
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object, INotifyPropertyChanged
    {
        /// <summary>
        /// Guards every view tree: the app changes views from its own threads while the host reads.
        /// </summary>
        public static readonly object TreeLock = new object();

        private ViewStates _visibility;
        private bool _enabled = true;
        private Drawable _background;

        public View(Context context) : this(context, null) { }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            Context = context;
            // A new view already has the screen's size, whereas in Android a view has a size of 0
            // until it is laid out.
            Width = MeasuredWidth = Content.Res.Resources.ScreenWidth;
            Height = MeasuredHeight = Content.Res.Resources.ScreenHeight;
        }

        protected View(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler Click;

        public event EventHandler<TouchEventArgs> Touch;

        public Context Context { get; }

        public int Id { get; set; }

        public ViewStates Visibility
        {
            get => _visibility;
            set { _visibility = value; OnPropertyChanged(); }
        }

        public bool Enabled
        {
            get => _enabled;
            set { _enabled = value; OnPropertyChanged(); }
        }

        public Drawable Background
        {
            get => _background;
            set { _background = value; OnPropertyChanged(); }
        }

        public bool Clickable { get; set; }

        public float Rotation { get; set; }

        public int Width { get; protected set; }

        public int Height { get; protected set; }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public int PaddingLeft { get; set; }

        public int PaddingTop { get; set; }

        public int PaddingRight { get; set; }

        public int PaddingBottom { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView => Parent is View parent ? parent.RootView : this;

        /// <summary>
        /// Every view gets one shared observer, while Android keeps one per window.
        /// </summary>
        public ViewTreeObserver ViewTreeObserver => ViewTreeObserver.Window;

        public Animations.Animation Animation { get; private set; }

        public View FindViewById(int id) => Find(v => v.Id == id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;

        /// <summary>
        /// Runs the animation; here it ends at once, after the caller has returned.
        /// </summary>
        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            // AnimationEnd is raised on a thread-pool thread, and Duration and StartOffset are
            // ignored; Android raises it on the UI thread after the animation has run.
            Task.Run(() => animation.End());
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>
        /// This does nothing, and OnDraw is never called, while Android schedules a redraw.
        /// </summary>
        public void Invalidate() { }

        public void Invalidate(int l, int t, int r, int b) { }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

        protected virtual void OnDraw(Canvas canvas) { }

        /// <summary>
        /// This gives false for every view; Android's default handles presses and gives true for
        /// clickable views.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>
        /// A tap: raises Click when the view is enabled.
        /// </summary>
        public virtual bool PerformClick()
        {
            // Android's PerformClick does not check Enabled and calls the listener of a disabled
            // view too.
            if (!Enabled || Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// A touch: Touch handlers first, then OnTouchEvent.
        /// </summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            // Touch handlers run even when the view is disabled, whereas Android skips its touch
            // listener then.
            var args = new TouchEventArgs(false, e);
            Touch?.Invoke(this, args);
            return args.Handled || OnTouchEvent(e);
        }

        /// <summary>
        /// Lays the view out at the given size, as the window does when it is shown.
        /// </summary>
        public virtual void Layout(int width, int height)
        {
            var (oldWidth, oldHeight) = (Width, Height);
            OnMeasure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            Width = MeasuredWidth = width;
            Height = MeasuredHeight = height;
            if (oldWidth != width || oldHeight != height) OnSizeChanged(width, height, oldWidth, oldHeight);
        }

        protected void OnPropertyChanged([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int)mode;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public IReadOnlyList<View> Children { get { lock (TreeLock) return _children.ToList(); } }

        public virtual void AddView(View child)
        {
            lock (TreeLock)
            {
                _children.Add(child);
                child.Parent = this;
            }
        }

        public void RemoveView(View view)
        {
            lock (TreeLock)
            {
                _children.Remove(view);
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            lock (TreeLock)
            {
                foreach (var child in _children) child.Parent = null;
                _children.Clear();
            }
        }

        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

        public override void Layout(int width, int height)
        {
            base.Layout(width, height);
            foreach (var child in Children) child.Layout(width, height);
        }

        internal override View Find(Func<View, bool> match)
        {
            if (match(this)) return this;
            foreach (var child in Children)
            {
                var found = child.Find(match);
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>
    /// The window's observer: layout listeners are told after each layout of a shown screen.
    /// </summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        internal static readonly ViewTreeObserver Window = new ViewTreeObserver();

        private readonly List<IOnGlobalLayoutListener> _listeners = new List<IOnGlobalLayoutListener>();

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { lock (_listeners) _listeners.Add(listener); }

        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) { lock (_listeners) _listeners.Remove(listener); }

        internal void DispatchOnGlobalLayout()
        {
            List<IOnGlobalLayoutListener> listeners;
            lock (_listeners) listeners = _listeners.ToList();
            foreach (var listener in listeners) listener.OnGlobalLayout();
        }

        public interface IOnGlobalLayoutListener : Runtime.IJavaObject
        {
            void OnGlobalLayout();
        }
    }

    /// <summary>
    /// Builds views from the app's compiled layout files.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;

        private LayoutInflater(Context context) { _context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = LayoutBuilder.Build(_context, Content.Res.Resources.File(resource).Root);
            if (root != null && attachToRoot) root.AddView(view);
            return view;
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Mask = 0xff
    }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        private MotionEvent(MotionEventActions action, float x, float y) { Action = action; _x = x; _y = y; }

        public static MotionEvent Obtain(MotionEventActions action, float x, float y) => new MotionEvent(action, x, y);

        public MotionEventActions Action { get; }

        public float GetX() => _x;

        public float GetY() => _y;

        public int HistorySize => 0;

        public float GetHistoricalX(int pos) => _x;

        public float GetHistoricalY(int pos) => _y;
    }

    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1
    }

    public static class Menu
    {
        public const int None = 0;
    }

    public interface IMenuItem : Runtime.IJavaObject
    {
        int ItemId { get; }
        Drawable Icon { get; }
        IMenuItem SetIcon(Drawable icon);
        void SetShowAsAction(ShowAsAction actionEnum);
    }

    public interface IMenu : Runtime.IJavaObject
    {
        void Clear();
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
    }

    /// <summary>
    /// The action bar's menu of a screen.
    /// </summary>
    public class OptionsMenu : Java.Lang.Object, IMenu
    {
        public List<IMenuItem> Items { get; } = new List<IMenuItem>();

        public void Clear() => Items.Clear();

        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title)
        {
            // The title, group and order are dropped and only the id is kept, whereas Android's
            // menu item keeps its title.
            var item = new MenuItem(itemId);
            Items.Add(item);
            return item;
        }

        private class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int itemId) { ItemId = itemId; }
            public int ItemId { get; }
            public Drawable Icon { get; private set; }
            public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
            public void SetShowAsAction(ShowAsAction actionEnum) { }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
    }
}

namespace Android.Views.Animations
{
    public enum Dimension
    {
        Absolute = 0,
        RelativeToSelf = 1,
        RelativeToParent = 2
    }

    public class Animation : Java.Lang.Object
    {
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public long Duration { get; set; }

        public bool FillAfter { get; set; }

        public bool FillEnabled { get; set; }

        public long StartOffset { get; set; }

        internal virtual void End() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        /// <summary>
        /// The arguments are ignored, as in the other animation classes here, so these animations
        /// store nothing of their motion.
        /// </summary>
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY) { }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }

        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue,
            Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }

    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, float pivotX, float pivotY) { }

        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }

    public class AnimationSet : Animation
    {
        private readonly List<Animation> _animations = new List<Animation>();

        public AnimationSet(bool shareInterpolator) { }

        public void AddAnimation(Animation a) => _animations.Add(a);

        internal override void End()
        {
            foreach (var animation in _animations) animation.End();
            base.End();
        }
    }
}
