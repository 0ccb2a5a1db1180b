/*
 * Exception type with an empty, a message-only and a wrapping constructor; the wrapping form sets
 * the fixed message "Connection lost" and keeps the cause.
 */
using System;

namespace Fabric.JobClock
{
    public class ConnectionLostException : Exception
    {
        public ConnectionLostException()
        {
        }

        public ConnectionLostException(string message) : base(message)
        {
        }

        public ConnectionLostException(Exception innerException) : base("Connection lost", innerException)
        {
        }
    }
}
