/*
 * Converts between DateTime and unsigned seconds since the Unix epoch; 4-byte buffers are read
 * with BitConverter in machine byte order. The epoch DateTime has unspecified kind, so no
 * time-zone conversion happens in either direction.
 */
using System;

namespace Fabric.JobClock
{
    static class Posix
    {
        public static DateTime FromPOSIX(uint seconds)
        {
            return new DateTime(1970, 1, 1).AddSeconds(seconds);
        }

        public static DateTime FromPOSIX(byte[] buffer)
        {
            return Posix.FromPOSIX(BitConverter.ToUInt32(buffer, 0));
        }

        public static DateTime FromPOSIX(byte[] buffer, int startIndex)
        {
            return Posix.FromPOSIX(BitConverter.ToUInt32(buffer, startIndex));
        }

        public static uint ToPOSIX(this DateTime dateTime)
        {
            // Fractional seconds are rounded by Convert.ToUInt32, and times before the epoch are
            // negative and throw OverflowException; one minute thirty seconds past the epoch gives
            // 90.
            return Convert.ToUInt32((dateTime - new DateTime(1970, 1, 1)).TotalSeconds);
        }
    }
}
