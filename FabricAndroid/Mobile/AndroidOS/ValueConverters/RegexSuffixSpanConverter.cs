/*
 * A binding converter from a string to a SpannableString-typed value whose trailing part carries a
 * given CharacterStyle. The pattern is compiled once in the constructor. TryConvert runs the
 * match, and when it succeeds and leaves text outside it, SetTextViewFormatted splits the string
 * by counting back from the end. Blank input yields an empty builder, while a cast failure is
 * logged and returns an empty builder with false.
 */
using System;
using System.Text.RegularExpressions;

using Android.Text;
using Android.Text.Style;

using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.ValueConverters
{
    public class RegexSuffixSpanConverter : IBindingTypeConverter, IEnableLogger
    {
        public RegexSuffixSpanConverter(string regex, CharacterStyle span)
        {
            _regex = new Regex(regex, RegexOptions.Compiled);
            _span = span;
        }

        #region Fields

        /// <summary>
        /// Shared by all conversions; RegexOptions.Compiled trades startup cost for faster repeated
        /// matching.
        /// </summary>
        private Regex _regex;

        /// <summary>
        /// The same span object is attached to every converted string.
        /// </summary>
        private CharacterStyle _span;

        #endregion

        #region Methods

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            if (fromType == typeof(string) && toType == typeof(SpannableString))
            {
                return 100;
            }

            return 0;
        }

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            try
            {
                var stringFrom = (string)from;

                // Null, empty and whitespace-only strings all count as successful conversions to
                // empty text.
                if (string.IsNullOrWhiteSpace(stringFrom))
                {
                    result = new SpannableStringBuilder();
                    return true;
                }

                var match = _regex.Match(stringFrom);

                // Requires text left over beyond the match; a match covering the whole string
                // leaves it unstyled.
                if (match.Success && stringFrom.Length > match.Length)
                {
                    result = SetTextViewFormatted(match.Length, stringFrom, _span);
                    return true;
                }
                else
                {
                    result = new SpannableStringBuilder(stringFrom);
                    return true;
                }
            }
            catch (Exception e)
            {
                LogHost.Default.Error(e, e.Message);
                result = new SpannableStringBuilder();
                return false;
            }
        }

        private static SpannableStringBuilder SetTextViewFormatted(int suffixLength, string s, CharacterStyle span)
        {
            if (s == null)
            {
                return new SpannableStringBuilder();
            }

            // The span covers one character more than the match length; for example, "abcdef" with
            // a match of length 2 styles "def" and leaves "abc" plain. Only the length of the
            // match is used, not where it was found.
            suffixLength += 1;

            //set the spanned text
            var spanText = new SpannableStringBuilder();
            spanText.Append(s.Substring(0, s.Length - suffixLength));

            //set for span
            var suffixSpan = new SpannableString(s.Substring(s.Length - suffixLength, suffixLength));
            // The span runs from the first to the last character of the suffix.
            suffixSpan.SetSpan(span, 0, suffixLength, 0);

            spanText.Append(suffixSpan);

            return spanText;
        }

        #endregion
    }
}
