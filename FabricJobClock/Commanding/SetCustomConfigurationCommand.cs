/*
 * Wraps a custom-configuration request as a command; the parameterless constructor sends
 * SetCustomConfigurationRequest.Default. The command declares zero response bytes and an
 * acknowledgement, and ProcessPacket turns any packet into an empty SetCustomConfigurationResponse
 * and marks the command complete.
 */
using Fabric.BluetoothLE;

namespace Fabric.JobClock.Commanding
{
    public class SetCustomConfigurationCommand : Command
    {
        public SetCustomConfigurationCommand(ICommandRequest request)
            : base()
        {
            this.Request = request;
        }

        public SetCustomConfigurationCommand()
            : this(SetCustomConfigurationRequest.Default)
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
            this.Response = SetCustomConfigurationResponse.FromBytes(bytes);
            this.IsComplete = true;
        }
    }
}
