/*
 * Builds the authenticate request, which serializes as nine bytes from a fresh array.
 */
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
  public class AuthenticateRequest : ICommandRequest
  {
    public byte[] ToBytes() => new byte[9];

    public static AuthenticateRequest Default => new AuthenticateRequest();

    public override string ToString() => this.ReportAllProperties();
  }
}
