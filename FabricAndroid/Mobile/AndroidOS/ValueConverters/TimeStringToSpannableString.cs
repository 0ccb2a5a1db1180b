/*
 * Turns a time string ending in "am" or "pm" into a spannable whose suffix is drawn at half size.
 * TryConvert checks the last two characters case-insensitively. On a match, SetTextViewFormatted
 * splits off that suffix plus one more character; other strings are copied unstyled. Null input
 * fails with an empty string as the result, and any other error is logged and gives an empty
 * builder.
 */
using System;
using System.Linq;

using Android.Text;
using Android.Text.Style;

using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS.ValueConverters
{
    public class TimeStringToSpannableString : IBindingTypeConverter, IEnableLogger
    {
        /// <summary>
        /// The entries are lowercase only, so the suffix is lowercased before the lookup.
        /// </summary>
        private static readonly string[] AMPM = new[] { "am", "pm" };

        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            // Only string-to-SpannableString pairs get a nonzero affinity.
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

                if (stringFrom == null)
                {
                    result = string.Empty;
                    return false;
                }

                // A string shorter than two characters gives a shorter s, which matches neither
                // entry.
                var s = new string(stringFrom.TakeLast(2).ToArray()).ToLower();

                if (AMPM.Contains(s))
                {
                    result = SetTextViewFormatted(2, stringFrom);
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

        private static SpannableStringBuilder SetTextViewFormatted(int suffixLength, string s)
        {
            if (s == null)
            {
                return new SpannableStringBuilder();
            }

            // Includes the character before "am" or "pm"; for example, "10:30 PM" splits into
            // "10:30" and " PM".
            suffixLength += 1;

            //set the spanned text
            var spanText = new SpannableStringBuilder();
            spanText.Append(s.Substring(0, s.Length - suffixLength));

            //set for span
            var suffixSpan = new SpannableString(s.Substring(s.Length - suffixLength, suffixLength));
            // A factor of 0.5 halves the suffix's text size relative to the rest.
            suffixSpan.SetSpan(new RelativeSizeSpan(0.5f), 0, suffixLength, 0);

            spanText.Append(suffixSpan);

            return spanText;
        }
    }
}
