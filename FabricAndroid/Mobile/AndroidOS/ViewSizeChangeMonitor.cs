using System;

using Android.Views;

namespace Mobile.AndroidOS
{
    /// <summary>
    /// Useful for detecting when the size for a view is known.  This is useful for synchronized
    /// animations.  So for example, if we have something that needs to have its size changed,
    /// we can then start the animation when that happens as opposed to trying to estimate
    /// when we the sizes will be available.
    /// </summary>
    public class ViewSizeChangeMonitor : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Constructors

        public ViewSizeChangeMonitor(View view)
        {
            _view = view;
        }

        #endregion

        #region Data members.

        /// <summary>
        /// Both start at zero, so the first layout with a nonzero size raises SizeChanged, and a
        /// view that stays 0 by 0 never does.
        /// </summary>
        private int _previousWidth;
        private int _previousHeight;
        private View _view;

        #endregion

        #region Methods

        /// <summary>
        /// Start watching for the size change events on the view.
        /// </summary>
        public void Start()
        {
            _view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Stop watching for the size change events on the view.
        /// </summary>
        public void Stop()
        {
            _view.ViewTreeObserver.RemoveGlobalOnLayoutListener(this);
        }

        public void OnGlobalLayout()
        {
            // Global layout fires for any layout pass in the tree, so only a real change in
            // measured size is passed on.
            if (_view.MeasuredWidth != _previousWidth || _view.MeasuredHeight != _previousHeight)
            {
                // The new size is stored before the event is raised, so a handler that causes
                // another layout does not raise the event again for the same size.
                _previousWidth = _view.MeasuredWidth;
                _previousHeight = _view.MeasuredHeight;
                OnSizeChanged(_view.MeasuredWidth, _view.MeasuredHeight);
            }
        }

        #endregion

        #region Events

        public class SizeChangedEventArgs : EventArgs
        {
            #region Initialization

            public SizeChangedEventArgs(int width, int height)
            {
                this.Width = width;
                this.Height = height;
            }

            #endregion

            #region Properties

            public int Width { get; private set; }
            public int Height { get; private set; }

            #endregion
        }

        public event EventHandler<SizeChangedEventArgs> SizeChanged;

        public void OnSizeChanged(int width, int height)
        {
            // With no subscribers, this does nothing.
            if (SizeChanged != null)
            {
                SizeChanged(this, new SizeChangedEventArgs(width, height));
            }
        }

        #endregion

        #region Static methods


        /// <summary>
        /// For example, 50 dp at density 2 is 100 px. PixelsToDp is the inverse, and a density of
        /// zero makes it divide by zero.
        /// </summary>
        public static float DpToPixels(float dp, float density)
        {
            return dp * density;
        }

        public static float PixelsToDp(float px, float density)
        {
            return px / density;
        }

        #endregion
    }
}
