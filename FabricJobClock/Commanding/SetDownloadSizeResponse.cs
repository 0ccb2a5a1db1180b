/*
 * Empty reply to the download-size command: FromBytes ignores its input, Default returns the same
 * empty object, and ToString uses the shared property reporter.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class SetDownloadSizeResponse : ICommandResponse
    {
        public static ICommandResponse FromBytes(byte[] bytes)
        {
            return new SetDownloadSizeResponse();
        }

        public static SetDownloadSizeResponse Default
        {
            get
            {
                return new SetDownloadSizeResponse();
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
