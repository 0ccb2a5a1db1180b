/*
 * Request that sets the forward and backward daylight-saving transitions in a 13-byte packet, each
 * as a time and a two-byte delta. Default returns the Disable preset.
 */
using Fabric.Extensions;
using System;

namespace Fabric.JobClock.Commanding
{
    public class SetDaylightSavingsTimeRequest : ICommandRequest
    {
        public DateTime ForwardTime { get; set; }
        public int ForwardDelta { get; set; }
        public DateTime BackwardTime { get; set; }
        public int BackwardDelta { get; set; }

        /// <summary>
        /// Layout: opcode 0x0F, forward time at 1 (4 bytes), forward delta at 5 (2), backward time
        /// at 7 (4), backward delta at 11 (2). Times pass through Posix.ToPOSIX, and each field
        /// keeps only the first bytes of BitConverter output.
        /// </summary>
        public byte[] ToBytes()
        {
            var bytes = new byte[13];
            bytes[0] = 0x0F;
            Array.Copy(BitConverter.GetBytes(Posix.ToPOSIX(ForwardTime)), 0, bytes, 1, 4);
            Array.Copy(BitConverter.GetBytes(ForwardDelta), 0, bytes, 5, 2);
            Array.Copy(BitConverter.GetBytes(Posix.ToPOSIX(BackwardTime)), 0, bytes, 7, 4);
            Array.Copy(BitConverter.GetBytes(BackwardDelta), 0, bytes, 11, 2);
            return bytes;
        }

        public static SetDaylightSavingsTimeRequest Default
        {
            get
            {
                return Disable;
            }
        }

        /// <summary>
        /// Gives both transitions the same far-future time and a delta of 65535, which fills the
        /// two delta bytes with 0xFF.
        /// </summary>
        public static SetDaylightSavingsTimeRequest Disable
        {
            get
            {
                return new SetDaylightSavingsTimeRequest()
                {
                    ForwardTime = new DateTime(2106, 2, 7, 6, 28, 15),
                    ForwardDelta = 65535,
                    BackwardTime = new DateTime(2106, 2, 7, 6, 28, 15),
                    BackwardDelta = 65535,
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
