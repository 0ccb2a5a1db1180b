/*
 * A LinearLayout that caps how wide and tall it measures at maxWidth and maxHeight values read
 * from XML attributes. The constructors that take attributes read the limits, and OnMeasure
 * shrinks each incoming measure spec before the normal LinearLayout measuring runs.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.AndroidOS
{
	// View that limits its children to have a max height or max width
	[Register ("mobile.androidos.ConstrainedLinearLayout")]
	public class ConstrainedLinearLayout : LinearLayout
	{
		public ConstrainedLinearLayout(Context context) : base(context)
		{
			
		}

		public ConstrainedLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			SetAttributes(attrs);
		}

		public ConstrainedLinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			SetAttributes(attrs);
		}

		/// <summary>
		/// Limits are in pixels. Zero means no limit, and it is what a field holds when the
		/// attribute is missing or the view is built from code alone.
		/// </summary>
		int _maxWidth;
		int _maxHeight;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			var specWidth = MeasureSpec.GetSize(widthMeasureSpec);
			// Only a smaller size replaces the offered one, and the mode is kept. With 800px
			// AT_MOST offered and a 600px limit, the spec becomes 600px AT_MOST; a 1000px limit
			// leaves 800px.
			if (_maxWidth > 0  &&  _maxWidth < specWidth)
			{
				var mode = MeasureSpec.GetMode(widthMeasureSpec);
				widthMeasureSpec = MeasureSpec.MakeMeasureSpec(_maxWidth, mode);
			}
		
			var specHeight = MeasureSpec.GetSize(heightMeasureSpec);
			if (_maxHeight > 0  &&  _maxHeight < specHeight)
			{
				var mode = MeasureSpec.GetMode(heightMeasureSpec);
				heightMeasureSpec = MeasureSpec.MakeMeasureSpec(_maxHeight, mode);
			}
			
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		private void SetAttributes(IAttributeSet attributes)
		{
			using (var attr = Context.ObtainStyledAttributes(attributes, Resource.Styleable.ConstrainedLinearLayout))
			{
				_maxWidth  = attr.GetDimensionPixelSize(Resource.Styleable.ConstrainedLinearLayout_android_maxWidth,  0);
				_maxHeight = attr.GetDimensionPixelSize(Resource.Styleable.ConstrainedLinearLayout_android_maxHeight, 0);
			}
		}
	}
}
