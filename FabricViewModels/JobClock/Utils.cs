using System;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.JobClock.Commanding;
using Splat;


namespace Fabric.ViewModels.JobClock
{
    public static class Utils
    {
        public static SetDaylightSavingsTimeRequest CreateSetDstRequest(IUserSettings userSettings)
        {
            var startMs = userSettings.GetLong("daylightSavingsStart", 0);
            var endMs = userSettings.GetLong("daylightSavingsEnd", 0);

            // A zero for either timestamp means no request at all (null). This is distinct from
            // sending Disable.
            if (startMs == 0 || endMs == 0)
            {
                return null;
            }

            // Only a setting value of exactly 1 enables DST. Any other value sends Disable.
            if (userSettings.GetInt("daylightSavingsFollowSettingValue", 0) == 1)
            {
                var delta = userSettings.GetInt("daylightSavingsDelta", 0);
                // Settings hold milliseconds since the Unix epoch. The result has
                // DateTimeKind.Unspecified and is compared directly against local DateTime.Now.
                var forward = FromJavaDate(startMs);
                var backward = FromJavaDate(endMs);

                // Both transitions must lie in the future. Otherwise the values are logged and no
                // request is sent.
                if (forward < DateTime.Now || backward < DateTime.Now)
                {
                    LogHost.Default.Error($"SDTR:InvalidDST:F={forward}:B={backward}:N={DateTime.Now}");
                    return null;
                }

                // The user enters a negative number, but the delta is positive in both directions.
                return new SetDaylightSavingsTimeRequest
                {
                    ForwardTime = forward,
                    ForwardDelta = delta,
                    BackwardTime = backward,
                    BackwardDelta = delta
                };
            }

            return SetDaylightSavingsTimeRequest.Disable;
        }

        private static DateTime FromJavaDate(long milliseconds)
        {
            return new DateTime(1970, 1, 1).AddMilliseconds(milliseconds);
        }
    
        public static RecordType RecordTypeForKeytabSerial(string keytabSerialNumber)
        {
            // The serial is parsed as hex. Input that is not hex, or longer than 16 digits,
            // throws. BitConverter uses machine byte order, so on little-endian bytes[0] is the
            // lowest byte.
            var bytes = BitConverter.GetBytes(Convert.ToInt64(keytabSerialNumber, 16));

            // Last two bytes are the identifier for the card/tag owner. Cards of every owner kind
            // (employee, administrator, manager, foreman, time, all) and equipment and property
            // labels are all keytabs; an unlisted type byte is Unknown.
            if (bytes[6] == 0xfe)
            {
                switch (bytes[5])
                {
                    case 0x00:
                    case 0x01:
                    case 0x02:
                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                        return RecordType.Keytab;
                    default:
                        return RecordType.Unknown;
                }
            }

            // A serial without the 0xFE byte is an employee card.
            return RecordType.Keytab;
        }
    }
}
