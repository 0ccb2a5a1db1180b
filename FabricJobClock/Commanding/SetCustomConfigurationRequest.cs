/*
 * Request that writes one numbered block of raw custom configuration into a 64-byte packet with
 * opcode 0x13. Default sends block 0 filled with zeros.
 */
using Fabric.Extensions;
using System;

namespace Fabric.JobClock.Commanding
{
    public class SetCustomConfigurationRequest : ICommandRequest
    {
        public byte BlockNumber { get; set; }
        public byte[] ConfigurationData { get; set; }

        public byte[] ToBytes()
        {
            var bytes = new byte[64];
            bytes[0] = 0x13;
            bytes[1] = BlockNumber;
            // Exactly 62 data bytes are taken. A shorter or null ConfigurationData makes
            // Array.Copy throw, and anything past 62 bytes is dropped.
            Array.Copy(ConfigurationData, 0, bytes, 2, 62);
            return bytes;
        }

        public static SetCustomConfigurationRequest Default
        {
            get
            {
                return new SetCustomConfigurationRequest()
                {
                    BlockNumber = 0,
                    ConfigurationData = new byte[62]
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
