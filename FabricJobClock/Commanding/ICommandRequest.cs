/*
 * Contract for requests that turn themselves into the bytes of an outgoing packet.
 */
namespace Fabric.JobClock.Commanding
{
    public interface ICommandRequest
    {
        byte[] ToBytes();
    }
}
