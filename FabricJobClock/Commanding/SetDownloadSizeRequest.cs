/*
 * Request that sends RecordCount as opcode 0x0D followed by a two-byte count, three bytes in all.
 */
using Fabric.Extensions;
using System;

namespace Fabric.JobClock.Commanding
{
    public class SetDownloadSizeRequest : ICommandRequest
    {
        public int RecordCount { get; set; }

        public byte[] ToBytes()
        {
            var bytes = new byte[3];
            bytes[0] = 0x0D;
            // Only the first two bytes of the int are sent, so on little-endian hardware 70000
            // goes out as 70000 - 65536 = 4464. Default sends zero.
            Array.Copy(BitConverter.GetBytes(RecordCount), 0, bytes, 1, 2);
            return bytes;
        }

        public static SetDownloadSizeRequest Default
        {
            get
            {
                return new SetDownloadSizeRequest()
                {
                    RecordCount = 0
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
