/*
 * Wraps the authenticate exchange as a Command; the parameterless constructor sends the default
 * request, and a received packet becomes an AuthenticateResponse and completes the command.
 */
namespace Fabric.JobClock.Commanding
{
  public class AuthenticateCommand : Command
  {
    public AuthenticateCommand(ICommandRequest request)
    {
      Request = request;
    }

    public AuthenticateCommand() : this(AuthenticateRequest.Default)
    {
    }

    public override int ResponseByteCount => 8;
    public override bool HasAck => true;

    public override void ProcessPacket(byte[] bytes)
    {
      Response = AuthenticateResponse.FromBytes(bytes);
      IsComplete = true;
    }
  }
}
