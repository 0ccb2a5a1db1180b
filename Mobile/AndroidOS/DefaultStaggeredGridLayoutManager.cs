/*
 * A staggered grid manager that starts with one span and recomputes its span count from the
 * available size and a minimum column width.
 */
using System;
using Android.Support.V7.Widget;

namespace Mobile.AndroidOS
{
	public class DefaultStaggeredGridLayoutManager : StaggeredGridLayoutManager
	{
		public int ColumnWidthPx     { get; private set; }

		int _minWidthPx;
		int _itemSpacingPx;

		public DefaultStaggeredGridLayoutManager(int minWidthPx, int itemSpacingPx) : base(1, 1)
		{
			_minWidthPx    = minWidthPx;
			_itemSpacingPx = itemSpacingPx;
		}

		public void UpdateSpanCount(int width, int height)
		{
			if (_minWidthPx > 0 && width > 0 && height > 0)
			{
				int contentWidthPx;
				if (Orientation == Vertical)
					contentWidthPx = width  - PaddingRight - PaddingLeft - _itemSpacingPx - _itemSpacingPx;
				else
					contentWidthPx = height - PaddingTop   - PaddingBottom - _itemSpacingPx - _itemSpacingPx;
				// For width 1080, no padding, spacing 16 and minimum 300, the content is 1048, the
				// span count 3 and the column width 349. There is always at least one span.
				int spanCount = Math.Max(1, contentWidthPx / _minWidthPx);
				SpanCount = spanCount;
				ColumnWidthPx = contentWidthPx / SpanCount;
			}
		}
	}
}
