using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    /// <summary>
    /// Opcode 0x05 with ack only. Completes right after the ack.
    /// </summary>
    public class MarkDataCollectedCommand : Command
    {
        public MarkDataCollectedCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public MarkDataCollectedCommand()
            : this(MarkDataCollectedRequest.Default) { }

        /// <summary>
        /// Zero bytes: only the ack comes back.
        /// </summary>
        public override int ResponseByteCount { get { return 0; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = MarkDataCollectedResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class MarkDataCollectedRequest : ICommandRequest
    {
        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            // Opcode for marking downloaded records as collected.
            return new byte[1] { 0x05 };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static MarkDataCollectedRequest Default { get { return new MarkDataCollectedRequest(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    /// <summary>
    /// Carries no fields. FromBytes ignores its input.
    /// </summary>
    public class MarkDataCollectedResponse : ICommandResponse
    {
        /// <summary>
        /// Creates a response with a given set of bytes
        /// </summary>
        /// <param name="bytes">A response bytes</param>
        /// <returns>A response</returns>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new MarkDataCollectedResponse();
        }

        /// <summary>
        /// Returns a default response
        /// </summary>
        public static MarkDataCollectedResponse Default { get { return new MarkDataCollectedResponse(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
