/*
 * Exception type with an empty, a message-only and a wrapping constructor; the wrapping form sets
 * the fixed message "Cancelled" and keeps the inner exception.
 */
using System;

namespace Fabric.JobClock
{
    public class ConnectCancelledException : Exception
    {
        public ConnectCancelledException()
        {
        }

        public ConnectCancelledException(string message): base(message)
        {
        }

        public ConnectCancelledException(Exception innerException): base ("Cancelled", innerException)
        {
        }
    }
}
