/*
 * Empty reply to the custom-configuration command: FromBytes ignores its input, Default returns
 * the same empty object, and ToString uses the shared property reporter.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class SetCustomConfigurationResponse : ICommandResponse
    {
        public static SetCustomConfigurationResponse Default
        {
            get
            {
                return new SetCustomConfigurationResponse();
            }
        }

        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new SetCustomConfigurationResponse();
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
