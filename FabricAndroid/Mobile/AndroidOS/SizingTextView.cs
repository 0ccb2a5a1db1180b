/*
 * A TextView that makes itself square and picks the largest text size at which one line of text
 * fits inside its padded area. Both text changes and size changes call AdjustTextSize. It
 * binary-searches pixel sizes from 10 to 499 using a separate TextPaint copy, then applies 85% of
 * the result. When SizingString is set it is measured instead of the displayed text, so several
 * views can be sized from the same sample string.
 */
using System;

using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Text;

namespace Mobile.AndroidOS
{
    /// <summary>
    /// Register gives the class a Java name so it can be referenced from layout XML.
    /// </summary>
    [Register("mobile.androidos.SizingTextView")]
    public class SizingTextView : TextView
    {
        #region Fields

        /// <summary>
        /// Copy of the view's Paint used only for trial measurements, so testing sizes never
        /// changes how the view draws.
        /// </summary>
        private TextPaint _paint;

        #endregion

        #region Initialization

        public string SizingString
        {
            get;
            set;
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java instance.
        /// </summary>
        public SizingTextView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public SizingTextView(Context context) : base(context)
        {
            Initialize();
        }

        public SizingTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public SizingTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Paint is copied once at construction, so later changes to the view's Paint are not
            // seen by the measurements.
            _paint = new TextPaint(Paint);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Measures the view as a square using the smaller of the two offered sizes; for example,
        /// 300 wide by 120 high passes the 120 spec for both.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int height = MeasureSpec.GetSize(heightMeasureSpec);
            int width = MeasureSpec.GetSize(widthMeasureSpec);

            if (height < width)
            {
                base.OnMeasure(heightMeasureSpec, heightMeasureSpec);
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
            }
        }

        protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
            AdjustTextSize();
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // Skips resizing when the size is unchanged.
            if (w != oldw || h != oldh)
            {
                AdjustTextSize();
            }
        }

        #endregion

        #region Methods

        public void AdjustTextSize()
        {
            var text = string.IsNullOrEmpty(SizingString) ? Text : SizingString;

            AdjustTextSize(text);
        }

        private void AdjustTextSize(string text)
        {
            RectF box = new RectF();
            // The available area is the measured size minus compound padding, which is the padding
            // plus any compound drawables.
            int boxHeight = MeasuredHeight - CompoundPaddingBottom - CompoundPaddingTop;
            int boxWidth = MeasuredWidth - CompoundPaddingLeft - CompoundPaddingRight;

            box.Right = boxWidth;
            box.Bottom = boxHeight;

            // Both values are zero before the first measure pass, so sizing waits until
            // OnSizeChanged runs.
            if (boxHeight == 0 || boxWidth == 0)
                return;

            // Need to cache it due to the setTextSize calling onTextChanged.
            var textSize = (int)(FindSingleLineFontSize(box) * 0.85f);
            SetTextSize(ComplexUnitType.Px, textSize);
        }

        private int FindSingleLineFontSize(RectF rect)
        {
            // The search covers 10 up to end-1, i.e. 499 px.
            return BinarySearch(10, 500, rect);
        }

        private int BinarySearch(int start, int end, RectF compareTo)
        {
            var lastBest = start;
            var lo = start;
            var hi = end - 1;
            int mid = 0;

            while (lo <= hi)
            {
                // Midpoint of the current range; for example, lo 10 and hi 499 give 254.
                mid = (lo + hi) >> 1;
                if (FitSingleLine(mid, compareTo))
                {
                    lastBest = lo;
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                    lastBest = hi;
                }
            }

            return lastBest;
        }

        private bool FitSingleLine(int suggestedSize, RectF availableSpace)
        {
            _paint.TextSize = suggestedSize;

            var text = string.IsNullOrEmpty(SizingString) ? Text : SizingString;

            // Builds a rect at the box origin whose width is the text's measured width and whose
            // height is one line's font spacing at the trial size.
            RectF newSpace = new RectF(availableSpace.Left, availableSpace.Top, _paint.MeasureText(text), _paint.FontSpacing);

            // The size fits only if both the width and the height lie within the box; text that is
            // too wide or too tall fails.
            return availableSpace.Contains(newSpace);
        }

        #endregion
    }
}
