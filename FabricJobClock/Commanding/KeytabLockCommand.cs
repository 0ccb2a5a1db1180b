/*
 * Sends the 0x11 command with a single lock-state byte and completes on the clock's acknowledge,
 * since no reply bytes follow.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class KeytabLockCommand : Command
    {
        public KeytabLockCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public KeytabLockCommand()
            : this(KeytabLockRequest.Default) { }

        public override int ResponseByteCount { get { return 0; } }
        public override bool HasAck { get { return true; } }
        /// <summary>
        /// Called once with an empty array right after the acknowledge; the response it builds
        /// ignores the bytes.
        /// </summary>
        public override void ProcessPacket(byte[] bytes)
        {
            Response = KeytabLockResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class KeytabLockRequest : ICommandRequest
    {
        public byte LockState { get; set; }

        public byte[] ToBytes()
        {
            // Two bytes on the wire: the command code, then LockState as given; the default
            // request sends 0x00.
            return new byte[2] { 0x11, LockState };
        }

        public static KeytabLockRequest Default { get { return new KeytabLockRequest { LockState = 0x00 }; } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class KeytabLockResponse : ICommandResponse
    {
        /// <summary>
        /// Creates a response with a given set of bytes
        /// </summary>
        /// <param name="bytes">A response bytes</param>
        /// <returns>A response</returns>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            // Carries no data, so any byte array, including an empty one, gives the same response.
            return new KeytabLockResponse();
        }

        /// <summary>
        /// Returns a default response
        /// </summary>
        public static KeytabLockResponse Default { get { return new KeytabLockResponse(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
