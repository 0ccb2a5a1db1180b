/*
 * Wraps a download-size request as a command; the parameterless constructor sends
 * SetDownloadSizeRequest.Default. The command declares zero response bytes and an acknowledgement,
 * and ProcessPacket turns any packet into an empty SetDownloadSizeResponse and marks the command
 * complete.
 */
using Fabric.BluetoothLE;

namespace Fabric.JobClock.Commanding
{
    public class SetDownloadSizeCommand : Command
    {
        public SetDownloadSizeCommand(ICommandRequest request)
            : base()
        {
            this.Request = request;
        }

        public SetDownloadSizeCommand()
            : this(SetDownloadSizeRequest.Default)
        {
        }

        public override int ResponseByteCount
        {
            get
            {
                return 0;
            }
        }

        public override bool HasAck
        {
            get
            {
                return true;
            }
        }

        public override void ProcessPacket(byte[] bytes)
        {
            this.Response = SetDownloadSizeResponse.FromBytes(bytes);
            this.IsComplete = true;
        }
    }
}
