using System;
using System.Linq;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    /// <summary>
    /// Opcode 0x0A. Expects one 39-byte packet after the ack, decoded by
    /// GetConfiguration2Response.FromBytes.
    /// </summary>
    public class GetConfiguration2Command : Command
    {
        public GetConfiguration2Command(ICommandRequest request)
        {
            this.Request = request;
        }

        public GetConfiguration2Command()
            : this(GetConfiguration2Request.Default) { }

        /// <summary>
        /// Must equal the layout length read in FromBytes (offsets 0..38).
        /// </summary>
        public override int ResponseByteCount { get { return 39; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = GetConfiguration2Response.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class GetConfiguration2Request : ICommandRequest
    {
        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            return new byte[1] { 0x0A };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static GetConfiguration2Request Default { get { return new GetConfiguration2Request(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class GetConfiguration2Response : ICommandResponse
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets whether IrDA communications are enabled
        /// </summary>
        public bool IrDAEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether Bluetooth communications are enabled
        /// </summary>
        public bool BluetoothEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether WWVB is enabled on devices with WWVB capability
        /// </summary>
        public bool WwvmEnabled { get; set; }

        /// <summary>
        /// Gets or sets the touch hold time
        /// </summary>
        public byte TouchHoldTime { get; set; }

        /// <summary>
        /// Gets or sets the start of the keytab range
        /// </summary>
        public byte[] KeytabRangeStart { get; set; }

        /// <summary>
        /// Gets or sets the end of the keytab range
        /// </summary>
        public byte[] KeytabRangeStop { get; set; }

        /// <summary>
        /// Gets or sets whether compatibility mode is enabled
        /// </summary>
        public bool CompatibilityModeEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the clock time is kept in UTC
        /// </summary>
        public bool ClockTimeUtc { get; set; }

        /// <summary>
        /// Gets or sets whether real time is sent
        /// </summary>
        public bool SendRealTime { get; set; }

        /// <summary>
        /// Gets or sets the last WWVB synchronization time
        /// </summary>
        public DateTime LastWwvbSyncTime { get; set; }

        /// <summary>
        /// Gets or sets the UTC time offset for the time zone in which the
        /// device is operating
        /// </summary>
        public int UtcTimeZoneOffset { get; set; }

        /// <summary>
        /// Gets or sets the UTC time offset for the daylight savings time
        /// modification
        /// </summary>
        public int UtcDstOffset { get; set; }

        /// <summary>
        /// Gets or sets the time change threshold
        /// </summary>
        public int TimeChangeThreshold { get; set; }

        /// <summary>
        /// Gets or sets a count of the total number of touches the unit has collected
        /// </summary>
        public int LifetimeTouchCount { get; set; }

        /// <summary>
        /// Gets or sets the (four-byte) Bluetooth PIN code
        /// </summary>
        public char[] BluetoothPin { get; set; }

        /// <summary>
        /// Gets or sets the Bluetooth discovery timeout
        /// </summary>
        public byte BluetoothDiscoveryTimeout { get; set; }
        #endregion Public Properties

        /// <summary>
        /// Layout: 0 IrDA, 1 Bluetooth, 2 hold time, 3 WWVB, 4-10 keytab start, 11-17 keytab stop,
        /// 18 flag bits, 19-22 POSIX sync time, 23-25 zone offset, 26-27 DST offset, 28-31 touch
        /// count, 32-33 threshold, 34-37 PIN, 38 discovery timeout. The bytes array must be at
        /// least 39 long.
        /// </summary>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new GetConfiguration2Response
            {
                IrDAEnabled = bytes[0] == 0x01 ? true : false,
                BluetoothEnabled = bytes[1] == 0x01 ? true : false,
                TouchHoldTime = bytes[2],
                WwvmEnabled = bytes[3] == 0x01 ? true : false,
                KeytabRangeStart = bytes.Skip(4).Take(7).ToArray(),
                KeytabRangeStop = bytes.Skip(11).Take(7).ToArray(),
                CompatibilityModeEnabled = (bytes[18] & 0x01) == 0x01,
                ClockTimeUtc = (bytes[18] & 0x02) == 0x02,
                SendRealTime = (bytes[18] & 0x04) == 0x04,
                LastWwvbSyncTime = Posix.FromPOSIX(bytes.Skip(19).Take(4).ToArray(), 0),
                UtcTimeZoneOffset = bytes.Skip(23).Take(3).ToArray().ThreeBytesToInt32(),
                UtcDstOffset = BitConverter.ToInt16(bytes.Skip(26).Take(2).ToArray(), 0),
                LifetimeTouchCount = BitConverter.ToInt32(bytes.Skip(28).Take(4).ToArray(), 0),
                TimeChangeThreshold = BitConverter.ToInt16(bytes.Skip(32).Take(2).ToArray(), 0),
                BluetoothPin = bytes.Skip(34).Take(4).ToArray().ToAsciiString().ToCharArray(),
                BluetoothDiscoveryTimeout = bytes[38],
            };
        }

        /// <summary>
        /// Returns a default configuration
        /// </summary>
        public static GetConfiguration2Response Default
        {
            get
            {
                // Each call builds a new instance, so callers may change it freely.
                return new GetConfiguration2Response
                {
                    IrDAEnabled = true,
                    BluetoothEnabled = true,
                    TouchHoldTime = 5,
                    WwvmEnabled = false,
                    KeytabRangeStart = new byte[7],
                    KeytabRangeStop = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF },
                    CompatibilityModeEnabled = false,
                    ClockTimeUtc = false,
                    SendRealTime = false,
                    LastWwvbSyncTime = new DateTime(1970,1,1),
                    UtcTimeZoneOffset = 0,
                    UtcDstOffset = 0,
                    LifetimeTouchCount = 0,
                    TimeChangeThreshold = 900,
                    BluetoothPin = new char[] { '5', '8', '1', '1' },
                    BluetoothDiscoveryTimeout = 60,
                };
            }
        }

        /// <summary>
        /// Returns whether this configuration match the default configuration
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // Compares every field except LifetimeTouchCount, so a used unit with default
                // settings still counts as default. The keytab and PIN arrays must be non-null.
                var def = Default;
                return (this.IrDAEnabled == def.IrDAEnabled
                    && this.BluetoothEnabled == def.BluetoothEnabled
                    && this.TouchHoldTime == def.TouchHoldTime
                    && this.WwvmEnabled == def.WwvmEnabled
                    && this.KeytabRangeStart.SequenceEqual(def.KeytabRangeStart)
                    && this.KeytabRangeStop.SequenceEqual(def.KeytabRangeStop)
                    && this.CompatibilityModeEnabled == def.CompatibilityModeEnabled
                    && this.ClockTimeUtc == def.ClockTimeUtc
                    && this.SendRealTime == def.SendRealTime
                    && this.LastWwvbSyncTime == def.LastWwvbSyncTime
                    && this.UtcTimeZoneOffset == def.UtcTimeZoneOffset
                    && this.UtcDstOffset == def.UtcDstOffset
                    && this.TimeChangeThreshold == def.TimeChangeThreshold
                    && this.BluetoothPin.SequenceEqual(def.BluetoothPin)
                    && this.BluetoothDiscoveryTimeout == def.BluetoothDiscoveryTimeout);
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
