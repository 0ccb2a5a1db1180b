/*
 * Abstract base that keeps the Context and parent ViewGroup passed at construction for subclasses,
 * which expose the view they manage through View.
 */
using Android.Content;
using Android.Views;

namespace Mobile.AndroidOS
{
    public abstract class ViewHost
    {
        #region Constructors

        public ViewHost(Context context, ViewGroup parent)
        {
            this.Context = context;
            this.Parent = parent;
        }

        #endregion

        #region Properties

        protected Context Context { get; }
        protected ViewGroup Parent { get; }

        public abstract View View { get; }

        #endregion
    }
}
