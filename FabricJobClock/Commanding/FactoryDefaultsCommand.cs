using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    /// <summary>
    /// Single opcode 0x0B with ack only. No payload comes back, so the response is empty.
    /// </summary>
    public class FactoryDefaultsCommand : Command
    {
        public FactoryDefaultsCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public FactoryDefaultsCommand()
            : this(FactoryDefaultsRequest.Default) { }

        /// <summary>
        /// Zero bytes after the ack means completion follows the ack directly, through an empty
        /// packet.
        /// </summary>
        public override int ResponseByteCount { get { return 0; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            // The bytes are ignored; the response carries no data.
            Response = FactoryDefaultsResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class FactoryDefaultsRequest : ICommandRequest
    {
        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            // Opcode for the factory-defaults command.
            return new byte[1] { 0x0B };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static FactoryDefaultsRequest Default { get { return new FactoryDefaultsRequest(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    /// <summary>
    /// Carries no fields. FromBytes accepts any array, including an empty one.
    /// </summary>
    public class FactoryDefaultsResponse : ICommandResponse
    {
        /// <summary>
        /// Creates a response with a given set of bytes
        /// </summary>
        /// <param name="bytes">A response bytes</param>
        /// <returns>A response</returns>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new FactoryDefaultsResponse();
        }

        /// <summary>
        /// Returns a default response
        /// </summary>
        public static FactoryDefaultsResponse Default { get { return new FactoryDefaultsResponse(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
