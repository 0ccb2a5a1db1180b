/*
 * First configuration request: a security code, two byte-sized thresholds and four indication
 * switches, packed into 12 bytes.
 */
using Fabric.Extensions;
using System;

namespace Fabric.JobClock.Commanding
{
    public class SetConfigurationRequest : ICommandRequest
    {
        public ulong SecurityCode { get; set; }
        public byte StutterTimeout { get; set; }
        public byte LowBatteryThreshold { get; set; }
        public bool IsLowBatteryIndicationEnabled { get; set; }
        public bool IsIdleIndicationEnabled { get; set; }
        public bool IsReadIndicationEnabled { get; set; }
        public bool IsDownloadIndicationEnabled { get; set; }

        /// <summary>
        /// Layout: opcode 0x02, then the full 8-byte BitConverter output of SecurityCode at offset
        /// 1, in machine byte order. StutterTimeout sits at 9, LowBatteryThreshold at 10, and the
        /// indication bits at 11.
        /// </summary>
        public byte[] ToBytes()
        {
            var bytes = new byte[12];
            bytes[0] = 0x02;

            Array.Copy(BitConverter.GetBytes(SecurityCode), 0, bytes, 1, 8);

            // Both values are raw bytes from 0 to 255, copied unchanged.
            bytes[9] = StutterTimeout;
            bytes[10] = LowBatteryThreshold;

            // Each switch owns one bit of byte 11. The default, with every switch but download
            // enabled, yields 0x01 | 0x02 | 0x04 = 0x07.
            if (IsLowBatteryIndicationEnabled) bytes[11] |= 0x01;
            if (IsIdleIndicationEnabled) bytes[11] |= 0x02;
            if (IsReadIndicationEnabled) bytes[11] |= 0x04;
            if (IsDownloadIndicationEnabled) bytes[11] |= 0x08;

            return bytes;
        }

        public static SetConfigurationRequest Default
        {
            get
            {
                return new SetConfigurationRequest()
                {
                    SecurityCode = 0, // "\x00\x00\x00\x00\x00\x00\x00\x00"
                    StutterTimeout = 2,
                    LowBatteryThreshold = 188,
                    IsLowBatteryIndicationEnabled = true,
                    IsIdleIndicationEnabled = true,
                    IsReadIndicationEnabled = true,
                    IsDownloadIndicationEnabled = false,
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
