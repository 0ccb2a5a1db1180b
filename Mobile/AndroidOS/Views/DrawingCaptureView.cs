/*
 * Draws finger strokes into a single Path and repaints only the area around each new segment. The
 * first touch sets HasSigningStarted, which raises PropertyChanged for bindings, and Clear empties
 * the path and resets that flag. GetBitmap renders the current path onto a transparent bitmap the
 * size of the view and wraps it as a Splat IBitmap for shared code.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using System;
using System.ComponentModel;
using Splat;

namespace Mobile.AndroidOS.Views
{
    public class DrawingCaptureView : View, INotifyPropertyChanged
    {
        /// <summary>
        /// Bounds of the most recent segment in view coordinates. They limit how much of the view
        /// is invalidated.
        /// </summary>
        RectF _dirtyRect;
        Paint _paint;
        Path _path;
        /// <summary>
        /// The last touch point, which serves as the starting corner of the next segment's bounds.
        /// </summary>
        PointF _previousPoint;
        Color _lineColor;
        float _lineWidth;
        bool _hasSigningStarted;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged is raised only on a real change, so the two-way binding doesn't echo the
        /// same value back and forth.
        /// </summary>
        public bool HasSigningStarted
        {
            get { return _hasSigningStarted; }
            set
            {
                if (_hasSigningStarted != value)
                {
                    _hasSigningStarted = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasSigningStarted)));
                }
            }
        }

        public DrawingCaptureView(Context context)
            : base(context)
        {
            Initialize();
        }

        public DrawingCaptureView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public DrawingCaptureView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Every constructor calls this, because Android may create the view through any of them,
        /// for example when inflating XML.
        /// </summary>
        void Initialize()
        {
            _paint = new Paint();
            _path = new Path();
            _previousPoint = new PointF();
            _lineWidth = 8.0f;
            _lineColor = Color.Black;
            _dirtyRect = new RectF();

            _paint.AntiAlias = true;
            _paint.Color = _lineColor;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeJoin = Paint.Join.Round;
            _paint.StrokeWidth = _lineWidth;
        }

        public void SetStrokeColor(Color color)
        {
            _paint.Color = color;
        }
        
        public override bool OnTouchEvent(MotionEvent e)
        {
            float eventX = e.GetX();
            float eventY = e.GetY();

            switch (e.Action)
            {
                // Down only starts a new subpath without repainting. Returning true makes the view
                // receive the Move and Up events that follow.
                case MotionEventActions.Down:
                    HasSigningStarted = true;
                    _path.MoveTo(eventX, eventY);
                    _previousPoint.X = eventX;
                    _previousPoint.Y = eventY;
                    return true;

                case MotionEventActions.Move:
                case MotionEventActions.Up:
                    HasSigningStarted = true;
                    // The bounds start as the box between the previous point and the current one,
                    // then grow over the batched points. For example, previous (10,10), current
                    // (30,20) and historical (40,5) give left 10, right 40, top 5, bottom 20.
                    ResetDirtyRect(eventX, eventY);

                    // Move events can carry several intermediate samples, and replaying them keeps
                    // fast strokes curved instead of one straight chord.
                    int historySize = e.HistorySize;
                    for (int i = 0; i < historySize; i++)
                    {
                        float historicalX = e.GetHistoricalX(i);
                        float historicalY = e.GetHistoricalY(i);
                        ExpandDirtyRect(historicalX, historicalY);
                        _path.LineTo(historicalX, historicalY);
                    }
                    _path.LineTo(eventX, eventY);
                    break;

                default:
                    return false;
            }

            // The area is padded by half the stroke width so the stroke's outer edges also
            // repaint. With a width of 8, a left edge of 10 becomes 6, and the int casts then
            // truncate.
            float halfStrokeWidth = _lineWidth / 2.0f;
            Invalidate((int)(_dirtyRect.Left - halfStrokeWidth),
                       (int)(_dirtyRect.Top - halfStrokeWidth),
                       (int)(_dirtyRect.Right + halfStrokeWidth),
                       (int)(_dirtyRect.Bottom + halfStrokeWidth));

            _previousPoint.X = eventX;
            _previousPoint.Y = eventY;

            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            canvas.DrawPath(_path, _paint);
        }

        void ResetDirtyRect(float eventX, float eventY)
        {
            _dirtyRect.Left = Math.Min(_previousPoint.X, eventX);
            _dirtyRect.Right = Math.Max(_previousPoint.X, eventX);
            _dirtyRect.Top = Math.Min(_previousPoint.Y, eventY);
            _dirtyRect.Bottom = Math.Max(_previousPoint.Y, eventY);
        }

        /// <summary>
        /// Else-if is enough because, with Left no greater than Right, a point can't be both left
        /// of Left and right of Right.
        /// </summary>
        void ExpandDirtyRect(float historicalX, float historicalY)
        {
            if (historicalX < _dirtyRect.Left)
            {
                _dirtyRect.Left = historicalX;
            }
            else if (historicalX > _dirtyRect.Right)
            {
                _dirtyRect.Right = historicalX;
            }

            if (historicalY < _dirtyRect.Top)
            {
                _dirtyRect.Top = historicalY;
            }
            else if (historicalY > _dirtyRect.Bottom)
            {
                _dirtyRect.Bottom = historicalY;
            }
        }
        
        /// <summary>
        /// Invalidate with no arguments repaints the whole view so the erased strokes disappear.
        /// </summary>
        public void Clear() 
        {
            _path.Reset();
            HasSigningStarted = false;
            Invalidate();
        }

        public IBitmap GetBitmap()
        {
            // The bitmap takes the view's current size. Calling this before layout, when Width or
            // Height is 0, makes CreateBitmap throw.
            Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(Width, Height, Android.Graphics.Bitmap.Config.Argb8888);
            bitmap.EraseColor(Color.Transparent);
            Canvas canvas = new Canvas(bitmap);
            Paint _bitmapPaint = new Paint();
            ColorMatrix ColorMatrix = new ColorMatrix();
            // Zero saturation in the colour filter turns the stroke colour grey before drawing, so
            // the captured image is greyscale.
            ColorMatrix.SetSaturation(0);
            ColorMatrixColorFilter Filter = new ColorMatrixColorFilter(ColorMatrix);
            _bitmapPaint.SetColorFilter(Filter);
            _bitmapPaint.AntiAlias = true;
            _bitmapPaint.Color = _lineColor;
            _bitmapPaint.SetStyle(Paint.Style.Stroke);
            _bitmapPaint.StrokeJoin = Paint.Join.Round;
            _bitmapPaint.StrokeWidth = _lineWidth;

            canvas.DrawPath(_path, _bitmapPaint);

            IBitmap iBitmap = BitmapMixins.FromNative(bitmap, false);
			
            return iBitmap;
        }
    }
}
