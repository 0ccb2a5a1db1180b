/*
 * Reads one block of custom configuration from the clock. The request sends 0x14 followed by the
 * block number. After the acknowledge byte, the 62 bytes that follow are kept unparsed as
 * ConfigurationData. IsDefault treats a block as default when it is 62 zero bytes.
 */
using System;
using System.Linq;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class GetCustomConfigurationCommand : Command
    {
        public GetCustomConfigurationCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public GetCustomConfigurationCommand()
            : this(GetCustomConfigurationRequest.Default) { }

        public override int ResponseByteCount { get { return 62; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = GetCustomConfigurationResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class GetCustomConfigurationRequest : ICommandRequest
    {
        /// <summary>
        /// Gets or sets the block number of the configuration to get
        /// </summary>
        public byte BlockNumber { get; set; }

        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            // Two bytes: the command code, then the block number; the default request asks for
            // block 0.
            return new byte[2] { 0x14, BlockNumber };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static GetCustomConfigurationRequest Default { get { return new GetCustomConfigurationRequest { BlockNumber = 0 }; } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class GetCustomConfigurationResponse : ICommandResponse
    {
        public byte[] ConfigurationData { get; set; }

        public static ICommandResponse FromBytes(byte[] bytes)
        {
            // Keeps the array it is given as is. Command.Receive hands over a fresh 62-byte array
            // for each packet, so the response does not share the receive buffer.
            return new GetCustomConfigurationResponse { ConfigurationData = bytes };
        }

        /// <summary>
        /// Returns a default response
        /// </summary>
        public static GetCustomConfigurationResponse Default { get { return new GetCustomConfigurationResponse { ConfigurationData = new byte[62] }; } }

        public bool IsDefault
        {
            get
            {
                // SequenceEqual also compares lengths, so data of any length other than 62 is
                // never default, and 62 bytes with a single nonzero byte give false.
                return this.ConfigurationData.SequenceEqual(Default.ConfigurationData);
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
