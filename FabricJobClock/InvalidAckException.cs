using System;

namespace Fabric.JobClock
{
    /// <summary>
    /// Raised when the device's acknowledgement is not the expected one.
    /// </summary>
    public class InvalidAckException: Exception
    {
        public InvalidAckException(): base("Invalid ACK")
        {
        }
    }
}
