/*
 * Wraps a second-configuration request as a command, and the parameterless constructor sends
 * SetConfiguration2Request.Default. The command declares zero response bytes and an
 * acknowledgement; ProcessPacket turns whatever packet arrives into an empty
 * SetConfiguration2Response and marks the command complete.
 */
using Fabric.BluetoothLE;

namespace Fabric.JobClock.Commanding
{
    public class SetConfiguration2Command : Command
    {
        public SetConfiguration2Command(ICommandRequest request)
            : base()
        {
            this.Request = request;
        }

        public SetConfiguration2Command()
            : this(SetConfiguration2Request.Default)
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
            this.Response = SetConfiguration2Response.FromBytes(bytes);
            this.IsComplete = true;
        }
    }
}
