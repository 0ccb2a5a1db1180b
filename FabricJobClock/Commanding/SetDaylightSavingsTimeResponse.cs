/*
 * Empty reply to the daylight-saving command: FromBytes ignores its input, Default returns the
 * same empty object, and ToString uses the shared property reporter.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class SetDaylightSavingsTimeResponse : ICommandResponse
    {
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new SetDaylightSavingsTimeResponse();
        }

        public static SetDaylightSavingsTimeResponse Default
        {
            get
            {
                return new SetDaylightSavingsTimeResponse();
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
