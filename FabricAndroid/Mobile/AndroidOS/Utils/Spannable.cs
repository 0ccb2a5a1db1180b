/*
 * Fluent helpers for building styled Android text. FromString wraps a string in a SpannableString,
 * and each extension applies one span between a Range's Start and End, then returns the same
 * spannable so calls chain. Clickable spans run an ICommand when tapped and draw without an
 * underline.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using System;
using System.Windows.Input;
using Fabric.ViewModels;
using Range = Fabric.ViewModels.Range;

namespace Mobile.AndroidOS.Utils
{
    internal static class Spannable
    {
        public static ISpannable FromString(string str)
        {
            return new SpannableString(str);
        }

        public static ISpannable BoldSpan(this ISpannable spannable, Range range)
        {
            // End is exclusive, so a range of 0 to 4 styles characters 0 to 3; ExclusiveExclusive
            // keeps text inserted at either edge unstyled.
            spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), range.Start, range.End, SpanTypes.ExclusiveExclusive);

            return spannable;
        }

        public static ISpannable ColorSpan(this ISpannable spannable, Range range, Color color)
        {
            spannable.SetSpan(new ForegroundColorSpan(color), range.Start, range.End, SpanTypes.ExclusiveExclusive);

            return spannable;
        }

        public static ISpannable ClickSpan(this ISpannable spannable, Range range, ICommand command)
        {
            spannable.SetSpan(new CommandingClickableSpan
            {
                Command = command,
            }, range.Start, range.End, SpanTypes.ExclusiveExclusive);

            return spannable;
        }
    }

    internal class CommandingClickableSpan : ClickableSpan
    {
        public ICommand Command { get; set; }

        public override void UpdateDrawState(TextPaint ds)
        {
            // The base call applies link colouring and underlining, then the underline is switched
            // off.
            base.UpdateDrawState(ds);
            ds.UnderlineText = false;
        }

        public override void OnClick(View widget)
        {
            // The command runs only when CanExecute(null) returns true.
            if (Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }

}
