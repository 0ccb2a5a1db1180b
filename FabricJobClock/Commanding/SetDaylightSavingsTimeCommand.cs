/*
 * Wraps a daylight-saving request as a command; the parameterless constructor sends
 * SetDaylightSavingsTimeRequest.Default. The command declares zero response bytes and an
 * acknowledgement, and ProcessPacket turns any packet into an empty SetDaylightSavingsTimeResponse
 * and marks the command complete.
 */
using Fabric.BluetoothLE;

namespace Fabric.JobClock.Commanding
{
    public class SetDaylightSavingsTimeCommand : Command
    {
        public SetDaylightSavingsTimeCommand(ICommandRequest request)
            : base()
        {
            this.Request = request;
        }

        public SetDaylightSavingsTimeCommand()
            : this(SetDaylightSavingsTimeRequest.Default)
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
            this.Response = SetDaylightSavingsTimeResponse.FromBytes(bytes);
            this.IsComplete = true;
        }
    }
}
