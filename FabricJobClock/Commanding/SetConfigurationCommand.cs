/*
 * Wraps a configuration request as a command, with SetConfigurationRequest.Default as the default
 * request. The command declares zero response bytes and an acknowledgement; ProcessPacket turns
 * any packet into an empty SetConfigurationResponse and marks the command complete.
 */
using Fabric.BluetoothLE;

namespace Fabric.JobClock.Commanding
{
    public class SetConfigurationCommand : Command
    {
        public SetConfigurationCommand(ICommandRequest request)
            : base()
        {
            this.Request = request;
        }

        public SetConfigurationCommand()
            : this(SetConfigurationRequest.Default)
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
            this.Response = SetConfigurationResponse.FromBytes(bytes);
            this.IsComplete = true;
        }
    }
}
