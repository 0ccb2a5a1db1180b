/*
 * Empty reply to the tone request, whose FromBytes ignores its input. Also holds Tone, a pair of
 * frequency in Hz and duration in milliseconds that Music produces and PlayTonesRequest encodes.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class PlayTonesResponse : ICommandResponse
    {
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new PlayTonesResponse();
        }

        public static PlayTonesResponse Default
        {
            get
            {
                return new PlayTonesResponse();
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class Tone
    {
        public int Frequency { get; set; }
        public int Duration { get; set; }
    }
}
