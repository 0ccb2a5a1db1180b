// Stand-in for the Android host (Mono.Android): text with spans (styles, colours, links) as plain
// strings that keep the spans set on them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;

namespace Android.Text
{
    /// <summary>
    /// Spanned text is kept as a plain string plus a list of span objects; spans keep no ranges,
    /// and appending a spanned sequence copies its spans across.
    /// </summary>
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }

    public interface ISpannable : Java.Lang.ICharSequence
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    internal interface ISpanned
    {
        IEnumerable<Java.Lang.Object> Spans { get; }
    }

    public class SpannableString : Java.Lang.Object, ISpannable, ISpanned
    {
        private readonly string _text;
        private readonly List<Java.Lang.Object> _spans = new List<Java.Lang.Object>();

        public SpannableString(string text) { _text = text ?? string.Empty; }

        public int Length() => _text.Length;

        /// <summary>
        /// This only records the span: start, end and flags are ignored, unlike Android, which
        /// applies the span to that range.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add(what);

        public IEnumerable<Java.Lang.Object> Spans => _spans;

        public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => _text;
    }

    public class SpannableStringBuilder : Java.Lang.Object, ISpannable, ISpanned
    {
        private readonly System.Text.StringBuilder _text;
        private readonly List<Java.Lang.Object> _spans = new List<Java.Lang.Object>();

        public SpannableStringBuilder() : this(string.Empty) { }

        public SpannableStringBuilder(string text) { _text = new System.Text.StringBuilder(text); }

        public int Length() => _text.Length;

        public SpannableStringBuilder Append(Java.Lang.ICharSequence text)
        {
            _text.Append(text);
            if (text is ISpanned spanned) _spans.AddRange(spanned.Spans);
            return this;
        }

        public SpannableStringBuilder Append(string text)
        {
            _text.Append(text);
            return this;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add(what);

        public IEnumerable<Java.Lang.Object> Spans => _spans;

        public IEnumerator<char> GetEnumerator() => _text.ToString().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => _text.ToString();
    }

    public static class TextUtils
    {
        public static Java.Lang.ICharSequence ConcatFormatted(params Java.Lang.ICharSequence[] text)
        {
            var builder = new SpannableStringBuilder();
            foreach (var part in text) builder.Append(part);
            return builder;
        }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { Color = color; }
        public Color Color { get; }
    }

    public class RelativeSizeSpan : CharacterStyle
    {
        public RelativeSizeSpan(float proportion) { }
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        /// <summary>
        /// This only turns on underlining; Android also sets the paint colour to the link colour.
        /// </summary>
        public virtual void UpdateDrawState(TextPaint ds) => ds.UnderlineText = true;

        public abstract void OnClick(View widget);
    }
}
