/*
 * A Drawable that fills its bounds with a centred circle or octagon in ShapeColor, chosen by
 * ShapeType; ShapeTypeNone or any other value draws nothing. Draw dispatches on ShapeType. Both
 * shapes size themselves to the shorter side of Bounds, so they stay round or regular in a
 * non-square area. The octagon is drawn as a path built by PolygonPointArray, with three points
 * per corner.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Graphics;
using Android.Graphics.Drawables;

namespace Mobile.AndroidOS
{
    public class StopGoDrawable : Drawable
    {
        #region Constructors

        public StopGoDrawable(int shapeType, Color color)
        {
            ShapeColor = color;
            ShapeType = shapeType;
        }

        #endregion

        #region Enums.

        public const int ShapeTypeNone = 0;
        public const int ShapeTypeCircle = 1;
        public const int ShapeTypeOctagon = 2;

        #endregion

        #region Properties

        public Color ShapeColor { get; set; } = Color.Green;
        internal int ShapeType { get; set; }

        #endregion

        #region Overrides

        public override int Opacity => -3;

        /// <summary>
        /// Alpha and colour filter requests are ignored; the fill always uses ShapeColor as given.
        /// </summary>
        public override void SetAlpha(int alpha) { }

        public override void SetColorFilter(ColorFilter colorFilter) { }

        public override void Draw(Canvas canvas)
        {
            switch (ShapeType)
            {
                case ShapeTypeCircle:
                    DrawCircle(canvas);
                    break;

                case ShapeTypeOctagon:
                    DrawOctagon(canvas);
                    break;
            }
        }

        #endregion

        #region Methods

        public void DrawCircle(Canvas canvas)
        {
            // Largest square that fits; for example, bounds of 200x100 give a 100x100 square
            // shifted 50 px right to centre it.
            var midDiameter = Math.Min(Bounds.Width(), Bounds.Height());

            var rect = new RectF(0, 0, midDiameter, midDiameter);
            rect.Offset((Bounds.Width() - midDiameter) / 2, (Bounds.Height() - midDiameter) / 2);

            var fillPaint = new Paint { Color = ShapeColor };
            fillPaint.SetStyle(Paint.Style.Fill);

            canvas.DrawOval(rect, fillPaint);
        }

        public void DrawOctagon(Canvas canvas)
        {
            float midDiameter = Math.Min(Bounds.Width(), Bounds.Height());

            var shapeCenter = new PointF(Bounds.ExactCenterX(), Bounds.ExactCenterY());
            // Dividing by cos(22.5°) makes the flat edges, not the corners, touch the square. For
            // a 100 px side the corner radius is 50/0.924 ≈ 54.1.
            var radius = midDiameter / 2 / Math.Cos(Deg2Rad(22.5f));

            // The 22.5° offset puts corners at -22.5°, 22.5°, 67.5° and so on, so the edges are
            // horizontal and vertical.
            var points = PolygonPointArray(8, shapeCenter, radius, Deg2Rad(22.5f));

            var fillPaint = new Paint { Color = ShapeColor };
            fillPaint.SetStyle(Paint.Style.Fill);

            var path = new Path();
            path.MoveTo(points[0].X, points[0].Y);

            // The first point is repeated by the first LineTo, and Close joins the last point back
            // to the start.
            foreach (var point in points)
            {
                path.LineTo(point.X, point.Y);
            }

            path.Close();

            canvas.DrawPath(path, fillPaint);
        }

        /// <summary>
        /// Returns three points per side: one at the corner angle and one a degree either side of
        /// it, so 8 sides give 24 points. The middle point's X uses 0.995 of the radius, pulling
        /// the corner tip slightly toward the centre horizontally. Coordinates are truncated to
        /// whole pixels.
        /// </summary>
        public List<Point> PolygonPointArray(int numSides, PointF center, double radius, double offsetAngle)
        {
            double angle = 2 * Math.PI / numSides;
            double oneDegree = Math.PI / 180; //one degree
            return Enumerable.Range(0, numSides).Select(i =>
                new Point[] {
                new Point((int)(center.X + radius * Math.Cos(angle*i - offsetAngle - oneDegree)),
                (int)(center.Y + radius * Math.Sin(angle*i - offsetAngle - oneDegree))),
                new Point((int)(center.X + radius * 0.995f * Math.Cos(angle*i - offsetAngle)),
                (int)(center.Y + radius * Math.Sin(angle*i - offsetAngle))),
                new Point((int)(center.X + radius * Math.Cos(angle*i - offsetAngle + oneDegree)),
                (int)(center.Y + radius * Math.Sin(angle*i - offsetAngle + oneDegree)))
                }
            ).SelectMany(p => p).ToList();
        }
        private double Deg2Rad(double deg)
        {
            // Converts degrees to radians; for example, 22.5 gives π/8.
            return deg / 360 * 2 * Math.PI;
        }

        #endregion
    }
}
