/*
 * Request that sets the clock: opcode 0x01 followed by the first four bytes of the Posix.ToPOSIX
 * value of DateTime, five bytes in all.
 */
using Fabric.Extensions;
using System;

namespace Fabric.JobClock.Commanding
{
    public class SetTimeRequest : ICommandRequest
    {
        public DateTime DateTime { get; set; }

        public byte[] ToBytes()
        {
            var bytes = new byte[5];

            bytes[0] = 0x01;
            Array.Copy(BitConverter.GetBytes(Posix.ToPOSIX(DateTime)), 0, bytes, 1, 4);

            return bytes;
        }

        public static SetTimeRequest Default
        {
            get
            {
                // This DateTime has Kind Unspecified, and ToPOSIX receives it unchanged.
                return new SetTimeRequest()
                {
                    DateTime = new DateTime(1970, 1, 1, 0, 0, 0) // 12:00:00 1/1/1970
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
