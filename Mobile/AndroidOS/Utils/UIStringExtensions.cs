/*
 * Parses a hex colour string, with or without "#", into an Android Color. The digit count picks
 * the layout: 2, 3, 4, 6 or 8 digits. Any other length leaves all four channels at zero, which is
 * transparent black.
 */
using System;
using Android.Graphics;
using Android.Util;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;

namespace Mobile.AndroidOS.Utils
{
    public static class UIStringExtensions
    {
        public static Color ToColor(this string hex)
        {
            int red   = 0;
            int green = 0;
            int blue  = 0;
            int alpha = 0;

            // Every "#" is removed, not only a leading one.
            if (hex.Contains("#"))
            {
                hex = hex.Replace("#", string.Empty);
            }

            // Non-hex characters make int.Parse throw FormatException. A null string already fails
            // at Contains.
            switch (hex.Length)
            {
                // Two digits are read as one value for red, green and blue alike, so "80" gives
                // the grey 128,128,128 at full alpha.
                case 2:
                red   = int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
                blue  = int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
                alpha = 255;
                break;
                case 3:
                red   = int.Parse(hex.Substring(0, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hex.Substring(1, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                blue  = int.Parse(hex.Substring(2, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                alpha = 255;
                break;
                case 4:
                red   = int.Parse(hex.Substring(0, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hex.Substring(1, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                blue  = int.Parse(hex.Substring(2, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                alpha = int.Parse(hex.Substring(3, 1), System.Globalization.NumberStyles.AllowHexSpecifier);
                break;
                // Pairs are red, green and blue in that order: "FF8000" gives 255, 128, 0 with
                // alpha 255.
                case 6:
                red   = int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                blue  = int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                alpha = 255;
                break;
                // Alpha is the last pair, so "FF800040" gives 255, 128, 0 at alpha 64.
                case 8:
                red   = int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                blue  = int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                alpha = int.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                break;
            }

            // This Color constructor takes red, green, blue, then alpha.
            return new Android.Graphics.Color(red, green, blue, alpha);
        }
    }
}     
