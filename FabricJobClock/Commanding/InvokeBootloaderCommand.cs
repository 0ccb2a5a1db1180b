using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    /// <summary>
    /// Opcode 0x0C with ack only. Completes right after the ack, with an empty response.
    /// </summary>
    public class InvokeBootloaderCommand : Command
    {
        public InvokeBootloaderCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public InvokeBootloaderCommand()
            : this(InvokeBootloaderRequest.Default) { }

        /// <summary>
        /// Zero bytes: no data follows the ack.
        /// </summary>
        public override int ResponseByteCount { get { return 0; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = InvokeBootloaderResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class InvokeBootloaderRequest : ICommandRequest
    {
        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            // Opcode for bootloader entry.
            return new byte[1] { 0x0C };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static InvokeBootloaderRequest Default { get { return new InvokeBootloaderRequest(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    /// <summary>
    /// Carries no fields. FromBytes ignores its input.
    /// </summary>
    public class InvokeBootloaderResponse : ICommandResponse
    {
        /// <summary>
        /// Creates a response with a given set of bytes
        /// </summary>
        /// <param name="bytes">A response bytes</param>
        /// <returns>A response</returns>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new InvokeBootloaderResponse();
        }

        /// <summary>
        /// Returns a default response
        /// </summary>
        public static InvokeBootloaderResponse Default { get { return new InvokeBootloaderResponse(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
