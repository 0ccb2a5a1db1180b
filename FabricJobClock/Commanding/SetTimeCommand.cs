/*
 * Wraps a time-setting request as a command, with SetTimeRequest.Default as the default request.
 * The command declares zero response bytes and an acknowledgement; ProcessPacket turns any packet
 * into an empty SetTimeResponse and marks the command complete.
 */
using Fabric.BluetoothLE;

namespace Fabric.JobClock.Commanding
{
    public class SetTimeCommand : Command
    {
        public SetTimeCommand(ICommandRequest request)
            : base()
        {
            this.Request = request;
        }

        public SetTimeCommand()
            : this(SetTimeRequest.Default)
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
            this.Response = SetTimeResponse.FromBytes(bytes);
            this.IsComplete = true;
        }
    }
}
