/*
 * Empty reply to the time-setting command: FromBytes ignores its input, Default returns the same
 * empty object, and ToString uses the shared property reporter.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class SetTimeResponse : ICommandResponse
    {
        public static SetTimeResponse Default
        {
            get
            {
                return new SetTimeResponse();
            }
        }

        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new SetTimeResponse();
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
