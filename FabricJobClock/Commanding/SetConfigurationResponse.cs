/*
 * Empty reply to the configuration command: FromBytes ignores its input, Default returns the same
 * empty object, and ToString uses the shared property reporter.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class SetConfigurationResponse : ICommandResponse
    {
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new SetConfigurationResponse();
        }

        public static SetConfigurationResponse Default
        {
            get
            {
                return new SetConfigurationResponse();
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
