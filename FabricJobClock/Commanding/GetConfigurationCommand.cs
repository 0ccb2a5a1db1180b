using System;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    /// <summary>
    /// Opcode 0x03. Expects one 10-byte packet after the ack.
    /// </summary>
    public class GetConfigurationCommand : Command
    {
        public GetConfigurationCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public GetConfigurationCommand()
            : this(GetConfigurationRequest.Default) { }

        /// <summary>
        /// Must match the 10 bytes read in FromBytes (offsets 0..9).
        /// </summary>
        public override int ResponseByteCount { get { return 10; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = GetConfigurationResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class GetConfigurationRequest : ICommandRequest
    {
        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            return new byte[1] { 0x03 };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static GetConfigurationRequest Default { get { return new GetConfigurationRequest(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class GetConfigurationResponse : ICommandResponse
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the device's 32-bit unsigned integer ID
        /// </summary>
        public uint DeviceId { get; set; }
        /// <summary>
        /// Gets or sets the stutter timeout
        /// </summary>
        public byte StutterTimeout { get; set; }
        /// <summary>
        /// Gets or sets the low-battery threshold
        /// </summary>
        public byte LowBatteryThreshold { get; set; }

        /// <summary>
        /// Gets or sets whether the low battery indication is enabled
        /// </summary>
        public bool IsLowBatteryIndicationEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the idle indication is enabled
        /// </summary>
        public bool IsIdleIndicationEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the read indication is enabled
        /// </summary>
        public bool IsReadIndicationEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the download indication is enabled
        /// </summary>
        public bool IsDownloadIndicationEnabled { get; set; }

        /// <summary>
        /// Gets or sets the firmware version
        /// </summary>
        public int FirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the identifier for the model of the clock
        /// </summary>
        public int Model { get; set; }

        /// <summary>
        /// Gets or sets the hardware revision number of the clock
        /// </summary>
        public int HardwareVersion { get; set; }
        #endregion Public Properties

        /// <summary>
        /// Layout: 0-3 device ID in BitConverter order, 4 stutter timeout, 5 low-battery threshold,
        /// 6 indication bits, 7 firmware, 8 model, 9 hardware.
        /// </summary>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new GetConfigurationResponse
            {
                DeviceId = BitConverter.ToUInt32(bytes, 0),
                StutterTimeout = bytes[4],
                LowBatteryThreshold = bytes[5],
                IsLowBatteryIndicationEnabled = (bytes[6] & 0x01) == 0x01 ? true : false,
                IsIdleIndicationEnabled = (bytes[6] & 0x02) == 0x02 ? true : false,
                IsReadIndicationEnabled = (bytes[6] & 0x04) == 0x04 ? true : false,
                IsDownloadIndicationEnabled = (bytes[6] & 0x08) == 0x08 ? true : false,
                FirmwareVersion = bytes[7],
                Model = bytes[8],
                HardwareVersion = bytes[9],
            };
        }

        /// <summary>
        /// Returns a default configuration
        /// </summary>
        public static GetConfigurationResponse Default
        {
            get
            {
                return new GetConfigurationResponse
                {
                    DeviceId = 0x00,
                    StutterTimeout = (byte)2,
                    LowBatteryThreshold = (byte)188,
                    IsLowBatteryIndicationEnabled = true,
                    IsIdleIndicationEnabled = true,
                    IsReadIndicationEnabled = true,
                    IsDownloadIndicationEnabled = false,
                    FirmwareVersion = 0x19,
                    Model = 2,
                    HardwareVersion = 3,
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
                // Requires a nonzero device ID, and compares only the timeout, threshold and
                // indication flags. Firmware, model and hardware do not matter.
                var def = Default;
                return (this.DeviceId != 0
                    && this.StutterTimeout == def.StutterTimeout
                    && this.LowBatteryThreshold == def.LowBatteryThreshold
                    && this.IsLowBatteryIndicationEnabled == def.IsLowBatteryIndicationEnabled
                    && this.IsIdleIndicationEnabled == def.IsIdleIndicationEnabled
                    && this.IsReadIndicationEnabled == def.IsReadIndicationEnabled
                    && this.IsDownloadIndicationEnabled == def.IsDownloadIndicationEnabled);
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
