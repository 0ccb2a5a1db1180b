/*
 * Sends one touch to the clock. The request packs the 0x12 command code, a time stamp, a family
 * code and a six-byte ID into 12 bytes. The command completes as soon as the clock acknowledges,
 * with no reply bytes to parse.
 */
using System;
using System.Text;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class KeytabAddTouchCommand : Command
    {
        public KeytabAddTouchCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public KeytabAddTouchCommand()
            : this(KeytabAddTouchRequest.Default) { }

        public override int ResponseByteCount { get { return 0; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = KeytabAddTouchResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class KeytabAddTouchRequest : ICommandRequest
    {
        public DateTime Timestamp { get; set; }

        public byte KeytabFamilyCode { get; set; }

        public byte[] KeytabId { get; set; }

        public byte[] ToBytes()
        {
            // Layout: byte 0 command code, bytes 1–4 the time stamp from the first four bytes of
            // BitConverter's output for ToPOSIX, byte 5 family code, bytes 6–11 the ID.
            var result = new byte[12];
            result[0] = 0x12;

            Array.Copy(
                BitConverter.GetBytes(Timestamp.ToPOSIX()),
                0,
                result,
                1,
                4);

            result[5] = KeytabFamilyCode;

            // KeytabId must hold at least six bytes or Array.Copy throws; any bytes past the sixth
            // are ignored.
            Array.Copy(
                KeytabId,
                0,
                result,
                6,
                6);

            return result;
        }

        /// <summary>
        /// The default request uses the current local time and family code 0x01.
        /// </summary>
        public static KeytabAddTouchRequest Default { get { return new KeytabAddTouchRequest { Timestamp = DateTime.Now, KeytabFamilyCode = 0x01, KeytabId = new byte[6] }; } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class KeytabAddTouchResponse : ICommandResponse
    {
        /// <summary>
        /// Creates a response with a given set of bytes
        /// </summary>
        /// <param name="bytes">A response bytes</param>
        /// <returns>A response</returns>
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new KeytabAddTouchResponse();
        }

        /// <summary>
        /// Returns a default response
        /// </summary>
        public static KeytabAddTouchResponse Default { get { return new KeytabAddTouchResponse(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
