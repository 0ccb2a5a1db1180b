/*
 * Reads the clock's daylight-saving settings. The request is the single byte 0x10. After the
 * acknowledge byte, the 12-byte reply holds a forward change time and delta and a backward change
 * time and delta. The default settings are whatever an all-0xFF reply decodes to, and IsDefault
 * compares against them field by field.
 */
using System;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class GetDaylightSavingsTimeCommand : Command
    {
        public GetDaylightSavingsTimeCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public GetDaylightSavingsTimeCommand()
            : this(GetDaylightSavingsTimeRequest.Default) { }

        public override int ResponseByteCount { get { return 12; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = GetDaylightSavingsTimeResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }

    public class GetDaylightSavingsTimeRequest : ICommandRequest
    {
        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            return new byte[1] { 0x10 };
        }

        public static GetDaylightSavingsTimeRequest Default { get { return new GetDaylightSavingsTimeRequest(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class GetDaylightSavingsTimeResponse : ICommandResponse
    {
        public DateTime ForwardTime { get; set; }
        public int ForwardDelta { get; set; }
        public DateTime BackwardTime { get; set; }
        public int BackwardDelta { get; set; }

        public static GetDaylightSavingsTimeResponse FromBytes(byte[] bytes)
        {
            // Offsets 0 and 6 hold four-byte times read by Posix.FromPOSIX. Offsets 4 and 10 hold
            // unsigned 16-bit deltas read in the host's byte order, so 0xFF 0xFF gives 65535.
            return new GetDaylightSavingsTimeResponse
            {
                ForwardTime = Posix.FromPOSIX(bytes, 0),
                ForwardDelta = BitConverter.ToUInt16(bytes, 4),
                BackwardTime = Posix.FromPOSIX(bytes, 6),
                BackwardDelta = BitConverter.ToUInt16(bytes, 10),
            };
        }

        public static GetDaylightSavingsTimeResponse Default
        {
            get
            {
                // Building the default through FromBytes keeps it in step with the parsing, and
                // both deltas come out as 65535.
                return FromBytes(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, });
            }
        }
        public bool IsDefault
        {
            get
            {
                // One default instance is built per check, and all four fields must match it.
                var def = Default;
                return this.ForwardTime == def.ForwardTime
                    && this.ForwardDelta == def.ForwardDelta
                    && this.BackwardTime == def.BackwardTime
                    && this.BackwardDelta == def.BackwardDelta;
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
