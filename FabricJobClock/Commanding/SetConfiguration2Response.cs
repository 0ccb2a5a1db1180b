/*
 * Empty reply to the second configuration command: FromBytes ignores its input, Default returns
 * the same empty object, and ToString uses the shared property reporter.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class SetConfiguration2Response : ICommandResponse
    {
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new SetConfiguration2Response();
        }

        public static SetConfiguration2Response Default
        {
            get
            {
                return new SetConfiguration2Response();
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
