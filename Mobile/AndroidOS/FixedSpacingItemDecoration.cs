using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace Mobile.AndroidOS
{
	/// <summary>
	/// Gives every card the same gap. Each item gets _spacing on its left and right, so neighbours
	/// end up 2*_spacing apart, matching the 2*_spacing bottom. For example, spacing 8 gives 16
	/// between columns and 16 between rows.
	/// </summary>
	public class FixedSpacingItemDecoration : RecyclerView.ItemDecoration
	{
		readonly int _spacing;
        readonly StaggeredGridLayoutManager _layoutManager;
        readonly int _headerTypeId;

        public FixedSpacingItemDecoration(int spacing, StaggeredGridLayoutManager layoutManager, int headerTypeId = -1)
        {
            _spacing       = spacing;
            _layoutManager = layoutManager;
            _headerTypeId  = headerTypeId;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			int adapterPosition = parent.GetChildAdapterPosition(view);
            // With a header, only the item at position 0 gets a top gap.
            if (adapterPosition == 0 && _headerTypeId != -1)
            {
                outRect.Top = 2 * _spacing;
            }
			outRect.Bottom = 2 * _spacing;
			outRect.Left   = _spacing;
			outRect.Right  = _spacing;

			// Without a header, the top gap goes on the first row instead.
			if (_headerTypeId == -1)  //  Quick fix for upper spacing to match design in no-header list layouts
			{  
				//  Count Items above that are different type,  unfortunately we just have to loop since no better way
				for (int i = 0; i < adapterPosition; i++)
				{
					// Items whose type equals _headerTypeId are not counted when finding the row.
					if (parent.GetAdapter().GetItemViewType(i) == _headerTypeId)
					{
						adapterPosition--;
					}
				}
				
                //  Now using position instead of Spans, these items are packed in first 2 positions, or just the first.
				if (adapterPosition < _layoutManager.SpanCount)
				{
					outRect.Top = 2 * _spacing;
				}
			}
		}
    }
}
