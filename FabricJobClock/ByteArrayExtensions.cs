/*
 * Byte-array helpers that render bytes as space-separated lowercase hex, turn each byte into a
 * char by parsing that hex text back, and read three bytes as an integer.
 */
using System;
using System.Text;

namespace Fabric.JobClock
{
    public static class ByteArrayExtensions
    {
        public static string ToHexString(this byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);

            foreach (var b in ba)
            {
                // Each byte becomes two lowercase hex digits and a space, so {0x0A, 0xFF} gives
                // "0a ff " before Trim drops the last space.
                hex.AppendFormat("{0:x2} ", b);
            }

            return hex.ToString().Trim();
        }

        public static string ToAsciiString(this byte[] b)
        {
            var hex = ToHexString(b);
            // An empty array gives an empty hex string, so the result is null rather than an empty
            // string.
            if (string.IsNullOrWhiteSpace(hex))
            {
                return null;
            }

            // Split(null) splits on whitespace, giving one two-digit token per byte.
            var hexValues = hex.Split(null);
            var str = new StringBuilder();
            foreach (var hexValue in hexValues)
            {
                int value = Convert.ToInt32(hexValue, 16);
                char character = (char)value;
                str.Append(character);
            }

            return str.ToString();
        }

        public static int ThreeBytesToInt32(this byte[] bytes)
        {
            byte[] fixBytes = new byte[4];
            // Only the first three bytes are copied and the fourth stays zero; an array shorter
            // than three makes Array.Copy throw. BitConverter uses machine byte order, so on
            // little-endian {0x01, 0x02, 0x03} gives 0x030201 = 197121.
            Array.Copy(bytes, fixBytes, 3);
            return BitConverter.ToInt32(fixBytes, 0);
        }
    }
}
