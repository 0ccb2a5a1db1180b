// Stand-in for the Android host (Mono.Android): colours, paints and drawables as plain values.
// Paths, bitmaps and canvases hand on to SkiaSharp: a canvas on a bitmap strokes paths (the
// signature), and Splat's Android bitmap writes it as a PNG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

        public Color(int argb) : this((argb >> 16) & 0xff, (argb >> 8) & 0xff, argb & 0xff, (argb >> 24) & 0xff) { }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Gray => new Color(136, 136, 136);
        public static Color Green => new Color(0, 255, 0);
        public static Color Transparent => new Color(0, 0, 0, 0);

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static implicit operator int(Color color) => color.ToArgb();

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static Color Parse(string text)
        {
            var value = uint.Parse(text.TrimStart('#'), NumberStyles.HexNumber);
            return new Color((int)(text.Length == 7 ? value | 0xff000000 : value));
        }

        public override string ToString() => $"#{ToArgb():X8}";
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            SrcAtop = 9
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class ColorMatrix : Java.Lang.Object
    {
        public float Saturation { get; private set; } = 1;

        public void SetSaturation(float sat) => Saturation = sat;
    }

    public class ColorMatrixColorFilter : ColorFilter
    {
        public ColorMatrixColorFilter(ColorMatrix matrix) { Matrix = matrix; }

        public ColorMatrix Matrix { get; }
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; } = Color.Black;
        public bool AntiAlias { get; set; }
        public Join StrokeJoin { get; set; }
        public float StrokeWidth { get; set; } = 1;
        public ColorFilter ColorFilter { get; private set; }

        /// <summary>
        /// The style is dropped: DrawPath always strokes, whereas Android fills, strokes or does
        /// both as this sets.
        /// </summary>
        public void SetStyle(Style style) { }

        public ColorFilter SetColorFilter(ColorFilter filter) => ColorFilter = filter;

        public enum Style
        {
            Fill = 0,
            Stroke = 1,
            FillAndStroke = 2
        }

        public enum Join
        {
            Miter = 0,
            Round = 1,
            Bevel = 2
        }
    }

    /// <summary>
    /// Text is measured as fixed-width characters, each 0.6 of the text size.
    /// </summary>
    public class TextPaint : Paint
    {
        public TextPaint() { }

        public TextPaint(Paint paint) { Color = paint.Color; }

        /// <summary>
        /// Android's Paint starts at a text size of 12 px; this stub starts at 42.
        /// </summary>
        public float TextSize { get; set; } = 42;

        public float FontSpacing => TextSize * 1.2f;

        public bool UnderlineText { get; set; }

        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.6f;
    }

    public class Point : Java.Lang.Object
    {
        public Point(int x, int y) { X = x; Y = y; }
        public int X;
        public int Y;
    }

    public class PointF : Java.Lang.Object
    {
        public PointF() { }
        public PointF(float x, float y) { X = x; Y = y; }
        public float X;
        public float Y;
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public float ExactCenterX() => (Left + Right) / 2f;
        public float ExactCenterY() => (Top + Bottom) / 2f;
    }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;
        public void Offset(float dx, float dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
        public bool Contains(RectF r) => Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;
    }

    public class Path : Java.Lang.Object
    {
        internal SKPath Native { get; } = new SKPath();

        public void MoveTo(float x, float y) => Native.MoveTo(x, y);

        public void LineTo(float x, float y) => Native.LineTo(x, y);

        public void Close() => Native.Close();

        public void Reset() => Native.Reset();
    }

    public class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height) { Native = new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Premul); }

        internal SKBitmap Native { get; }

        public int Width => Native.Width;

        public int Height => Native.Height;

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public void EraseColor(int color) => Native.Erase(new SKColor((uint)color));

        public sealed class Config : Java.Lang.Object
        {
            private Config() { }
            public static Config Argb8888 { get; } = new Config();
        }
    }

    public class Canvas : Java.Lang.Object
    {
        private readonly SKCanvas _canvas;

        public Canvas() { }

        public Canvas(Bitmap bitmap) { _canvas = new SKCanvas(bitmap.Native); }

        /// <summary>
        /// Draws nothing, unlike Android's Canvas, which fills or strokes the oval with the paint.
        /// </summary>
        public void DrawOval(RectF oval, Paint paint) { }

        /// <summary>
        /// Strokes the path with the paint's width and colour (grey when the paint's colour matrix
        /// removes saturation).
        /// </summary>
        public void DrawPath(Path path, Paint paint)
        {
            // A canvas made without a bitmap draws nothing.
            if (_canvas == null) return;
            var color = paint.Color;
            // Only a colour matrix of saturation 0 changes the colour, to a weighted grey: (200,
            // 100, 50) gives (6000 + 5900 + 550) / 100 = 124. Android applies any colour filter in
            // full. The paint's StrokeJoin and style are also ignored below, and round caps and
            // joins are always used.
            if ((paint.ColorFilter as ColorMatrixColorFilter)?.Matrix.Saturation == 0)
            {
                var grey = (byte)((color.R * 30 + color.G * 59 + color.B * 11) / 100);
                color = new Color(grey, grey, grey, color.A);
            }
            using var native = new SKPaint
            {
                Color = new SKColor((uint)color.ToArgb()), StrokeWidth = paint.StrokeWidth, IsAntialias = paint.AntiAlias,
                Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round
            };
            _canvas.DrawPath(path.Native, native);
            _canvas.Flush();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// Android starts a drawable with empty bounds; this stub starts at 96 by 96.
        /// </summary>
        public Rect Bounds { get; set; } = new Rect(0, 0, 96, 96);

        public Color? Tint { get; set; }

        public abstract int Opacity { get; }

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        /// <summary>
        /// Only the colour is kept, as Tint. The mode is ignored and nothing is drawn with it,
        /// where Android sets a colour filter of that mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => Tint = color;

        public abstract void Draw(Canvas canvas);

        public Drawable Mutate() => this;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; }

        /// <summary>
        /// Fixed at -1 (opaque) whatever the colour's alpha, where Android reports transparent or
        /// translucent colours as such.
        /// </summary>
        public override int Opacity => -1;

        public override void SetAlpha(int alpha) { }

        public override void SetColorFilter(ColorFilter colorFilter) { }

        /// <summary>
        /// Draws nothing, where Android fills the canvas with the colour.
        /// </summary>
        public override void Draw(Canvas canvas) { }

        public override string ToString() => $"color {Color}";
    }

    public class StateListDrawable : Drawable
    {
        internal List<(int[] States, Drawable Drawable)> States { get; } = new List<(int[], Drawable)>();

        public void AddState(int[] stateSet, Drawable drawable) => States.Add((stateSet, drawable));

        public override int Opacity => -1;

        public override void SetAlpha(int alpha) { }

        public override void SetColorFilter(ColorFilter colorFilter) { }

        public override void Draw(Canvas canvas) { }
    }

    /// <summary>
    /// A drawable of the app's resources, known by its name.
    /// </summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id) { Name = Content.Res.Resources.Name(id); }

        public string Name { get; }

        public override int Opacity => -3;

        public override void SetAlpha(int alpha) { }

        public override void SetColorFilter(ColorFilter colorFilter) { }

        public override void Draw(Canvas canvas) { }

        public override string ToString() => Name;
    }
}

namespace Splat
{
    public static class BitmapMixins
    {
        public static IBitmap FromNative(this Android.Graphics.Bitmap bitmap, bool copy = false) => new AndroidBitmap(bitmap);

        private class AndroidBitmap : IBitmap
        {
            private readonly Android.Graphics.Bitmap _bitmap;

            public AndroidBitmap(Android.Graphics.Bitmap bitmap) { _bitmap = bitmap; }

            public Task Save(CompressedBitmapFormat format, float quality, Stream target)
            {
                // Splat also writes JPEG; here any other format throws, and the quality argument
                // is ignored in favour of 100.
                if (format != CompressedBitmapFormat.Png) throw new NotSupportedException("Only PNG is written here");
                using var data = _bitmap.Native.Encode(SKEncodedImageFormat.Png, 100);
                data.SaveTo(target);
                return Task.CompletedTask;
            }

            public void Dispose() { }
        }
    }
}
