using System;
using System.Windows.Input;

using Android.Graphics;
using Android.Widget;

using Fabric.ViewModels;
using Android.Text.Method;
using static Android.Widget.TextView;
using Range = Fabric.ViewModels.Range;

namespace Mobile.AndroidOS.Utils
{
    public static class TextViewExtensions
    {
        /// <summary>
        /// Makes the first match of token in s clickable and coloured. If there is no match, the
        /// whole string becomes clickable, in black.
        /// </summary>
        public static void BindClickableSpan(this TextView textView, string s, string token, ICommand command)
        {
            var tokenRange = Range.OfSubstring(s, token, StringComparison.CurrentCulture);

            var color = new Color(36, 91, 136);

            // An empty range means token was not found in s.
            if (tokenRange.IsEmpty)
            {
                tokenRange = new Range(0, s.Length);
                color = Color.Black;
            }

            var spannable = Spannable.FromString(s).ClickSpan(tokenRange, command);

            spannable.ColorSpan(tokenRange, color);

            // Not sure precisely why required, but it seems that LinkMovementMethod is required,
            // in addition to the clickable span, to make the links work
            textView.SetText(spannable, BufferType.Spannable);
            textView.MovementMethod = new LinkMovementMethod();
        }
    }
}
