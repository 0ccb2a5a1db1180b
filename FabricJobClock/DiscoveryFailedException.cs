using System;

namespace Fabric.JobClock
{
    /// <summary>
    /// Raised when device discovery fails; the wrapping constructor keeps the underlying cause.
    /// </summary>
    public class DiscoveryFailedException : Exception
    {
        public DiscoveryFailedException()
        {
        }

        public DiscoveryFailedException(string message): base(message)
        {
        }

        public DiscoveryFailedException(Exception innerException): base("Discovery failed", innerException)
        {
        }
    }
}
