using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;

namespace Mobile.AndroidOS.Utils
{
	public static class ActionBarExtensions
	{
		/// <summary>
		/// Replaces the Up arrow with a white close icon. Tapping it still raises the usual Home/Up
		/// event.
		/// </summary>
		public static void ShowCloseButton(this ActionBar actionBar, Resources resources)
		{
			actionBar.SetDisplayHomeAsUpEnabled(true);

			// Mutate keeps the tint from spreading to other users of the same drawable resource; the
			// wrapped drawable, which carries the tint, is the one shown.
			var cancelIcon = DrawableCompat.Wrap(ResourcesCompat.GetDrawable(resources, Resource.Drawable.ic_close_24p, null)).Mutate();
			DrawableCompat.SetTint(cancelIcon, ResourcesCompat.GetColor(resources, Android.Resource.Color.White, null));
			actionBar.SetHomeAsUpIndicator(cancelIcon);
		}
	}
}
