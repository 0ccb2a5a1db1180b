/*
 * Random test data: dates within the past year, byte arrays, 6-byte keytab ids whose last two
 * bytes are zero, and text lines of random touches with serial numbers.
 */
using System;
using System.Text;

namespace Fabric.JobClock.Diagnostics
{
    public static class TestUtils
    {
        private static DateTime GenerateRandomDate(Random r)
        {
            var minDate = DateTime.Now.Subtract(new TimeSpan(365, 0, 0, 0));
            TimeSpan range = DateTime.Now - minDate;
            // The offset is a whole number of minutes below the 365-day span (about 525600), added
            // to the date one year back.
            var date = new TimeSpan(0, r.Next(0, (int)range.TotalMinutes), 0);
            return minDate + date;
        }

        public static byte[] GenerateRandomByteArray(int length, Random r)
        {
            byte[] byteArray = new byte[length];
            for (int i = 0; i < length; i++)
            {
                byteArray[i] = GenerateRandomByte(r);
            }

            return byteArray;
        }

        private static byte GenerateRandomByte(Random r)
        {
            // The upper bound of Random.Next is exclusive, so bytes range from 0 to 254 and 255
            // never occurs.
            return (byte)r.Next(0, 255);
        }

        public static byte[] GenerateRandomKeytabId(Random r)
        {
            // Four random bytes followed by two zero bytes.
            return new byte[]
            {
                GenerateRandomByte(r),
                GenerateRandomByte(r),
                GenerateRandomByte(r),
                GenerateRandomByte(r),
                0,
                0
            };
        }

        public static string GenerateTouches(int count)
        {
            var r = new Random();
            var sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                var buttonId = GenerateRandomKeytabId(r);
                // Each line is a "MM/dd/yy H:mm" time, a tab, and a 16-character serial built with
                // family code 1.
                sb.Append(GenerateRandomDate(r).ToString("MM/dd/yy H:mm") + "\t" + KeytabUtils.ConvertButtonIdToSerialNumber(1, buttonId) + Environment.NewLine);
            }
            return sb.ToString();
        }
    }
}
