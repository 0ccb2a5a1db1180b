/*
 * Loads a drawable resource and tints it with a colour filter, using SrcAtop unless another blend
 * mode is given.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;

namespace Mobile.AndroidOS.Utils
{
	public static class ResourcesExtensions
	{
		public static Drawable GetDrawableOfColor(this Context context, int resId, Color color)
		{
			return context.GetDrawableOfColor(resId, color, PorterDuff.Mode.SrcAtop);
		}

		public static Drawable GetDrawableOfColor(this Context context, int resId, Color color, PorterDuff.Mode modep)
		{
			Drawable drawable = ContextCompat.GetDrawable(context, resId);
			// Mutate gives this drawable its own state, so the filter does not tint other users of
			// the same resource.
			drawable.Mutate();
			drawable.SetColorFilter(color, modep);
			return drawable;
		}
	}
}
