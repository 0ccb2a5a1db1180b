/*
 * Second configuration request, which packs radio, touch, key-range, clock and pairing settings
 * into a fixed 32-byte packet. Default supplies a complete set of values for every field.
 */
using System;
using Fabric.Extensions;
using System.Linq;

namespace Fabric.JobClock.Commanding
{
    public class SetConfiguration2Request : ICommandRequest
    {
        public bool IrDAEnabled { get; set; }
        public bool BluetoothEnabled { get; set; }
        public byte TouchHoldTime { get; set; }
        public bool WwvmEnabled { get; set; }
        public byte[] KeytabRangeStart { get; set; }
        public byte[] KeytabRangeStop { get; set; }
        public bool CompatibilityModeEnabled { get; set; }
        public bool ClockTimeUtc { get; set; }
        public bool SendRealTime { get; set; }
        public int UtcTimeZoneOffset { get; set; }
        public int UtcDstOffset { get; set; }
        public int TimeChangeThreshold { get; set; }
        public char[] BluetoothPin { get; set; }

        public byte BluetoothDiscoveryTimeout { get; set; }

        /// <summary>
        /// Fixed layout: opcode 9, four one-byte settings, two 7-byte key ranges at offsets 5 and
        /// 12, and a flag byte at 19. Then come 3 bytes of time-zone offset, 2 of DST offset, 2 of
        /// threshold, 4 PIN bytes, and the discovery timeout at 31. Multi-byte values take the
        /// first bytes of BitConverter output, the low-order ones on little-endian hardware.
        /// </summary>
        public byte[] ToBytes()
        {
            var bytes = new byte[36 - 4];

            bytes[0] = 9;
            bytes[1] = IrDAEnabled ? (byte)0x1 : (byte)0x0;
            bytes[2] = BluetoothEnabled ? (byte)0x1 : (byte)0x0;
            bytes[3] = TouchHoldTime;
            bytes[4] = WwvmEnabled ? (byte)0x1 : (byte)0x0;

            // KeytabRangeStart and KeytabRangeStop each need at least seven bytes, or Array.Copy
            // throws; any extra bytes are dropped.
            System.Array.Copy(KeytabRangeStart, 0, bytes, 5, 7);
            System.Array.Copy(KeytabRangeStop, 0, bytes, 5 + 7, 7);

            // The three flags are separate bits of byte 19, so setting all three gives 0x07.
            if (CompatibilityModeEnabled) bytes[19] |= 0x01;
            if (ClockTimeUtc) bytes[19] |= 0x02;
            if (SendRealTime) bytes[19] |= 0x04;

            System.Array.Copy(System.BitConverter.GetBytes(UtcTimeZoneOffset), 0, bytes, 5 + 14 + 1, 3);
            System.Array.Copy(System.BitConverter.GetBytes(UtcDstOffset), 0, bytes, 5 + 14 + 1 + 3, 2);
            System.Array.Copy(System.BitConverter.GetBytes(TimeChangeThreshold), 0, bytes, 25, 2);
            // Each PIN char is cut to its low byte, and the PIN needs at least four chars.
            System.Array.Copy(BluetoothPin.Select(c => (byte)c).ToArray(), 0, bytes, 27, 4);

            bytes[31] = BluetoothDiscoveryTimeout;

            return bytes;
        }

        public static SetConfiguration2Request Default
        {
            get
            {
                var request = new SetConfiguration2Request();

                request.IrDAEnabled = true;
                request.BluetoothEnabled = true;
                request.TouchHoldTime = 5;
                request.WwvmEnabled = false;
                request.KeytabRangeStart = new byte[] { 0, 0, 0, 0, 0, 0, 0 };
                request.KeytabRangeStop = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                request.CompatibilityModeEnabled = false;
                request.ClockTimeUtc = false;
                request.SendRealTime = false;

                // With zero offsets and all flags cleared, bytes 19 through 24 stay zero.
                request.UtcTimeZoneOffset = 0;
                request.UtcDstOffset = 0;

                request.TimeChangeThreshold = 900;

                request.BluetoothPin = new char[] { '5', '8', '1', '1' };
                request.BluetoothDiscoveryTimeout = 60;

                return request;
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
