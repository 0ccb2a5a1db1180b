/*
 * Exception type with an empty, a message-only and a wrapping constructor; the wrapping form sets
 * the fixed message "Connect failed" and keeps the cause.
 */
using System;

namespace Fabric.JobClock
{
    public class ConnectFailedException : Exception
    {
        public ConnectFailedException()
        {
        }

        public ConnectFailedException(string message) : base(message)
        {
        }

        public ConnectFailedException(Exception innerException) : base("Connect failed", innerException)
        {
        }
    }
}
