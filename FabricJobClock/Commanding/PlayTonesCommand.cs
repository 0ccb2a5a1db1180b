/*
 * Runs a tone-playing request whose completion needs only the clock's acknowledge byte:
 * ResponseByteCount is 0, so the first ProcessPacket call gets an empty array.
 */
namespace Fabric.JobClock.Commanding
{
    public class PlayTonesCommand : Command
    {
        public PlayTonesCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public PlayTonesCommand()
            : this(PlayTonesRequest.Default) { }

        public override int ResponseByteCount { get { return 0; } }
        public override bool HasAck { get { return true; } }
        public override void ProcessPacket(byte[] bytes)
        {
            Response = PlayTonesResponse.FromBytes(bytes);
            IsComplete = true;
        }
    }
}
