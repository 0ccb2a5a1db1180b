/*
 * Touches several view properties through null casts so that static references to them exist for
 * the linker. Running it throws NullReferenceException on its first line.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Mobile.AndroidOS
{
    internal static class LinkerPreserve
    {
        public static void KeepTheseMethods()
        {
            ((View)null).Visibility = ViewStates.Gone;
            ((View)null).Background = null;
            ((TextView)null).TextFormatted = null;
            Drawable drawable = ((ImageView)null).Drawable;
            int selectedItemPosition = ((AdapterView)null).SelectedItemPosition;
            throw new Exception("Don't actually call this!");
        }
    }
}
