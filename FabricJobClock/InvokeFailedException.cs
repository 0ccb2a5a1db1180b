using System;

namespace Fabric.JobClock
{
    public class InvokeFailedException : Exception
    {
        public InvokeFailedException()
        {
        }

        public InvokeFailedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Copies the inner message into this one, so innerException must not be null.
        /// </summary>
        public InvokeFailedException(Exception innerException) : base("Invoke failed: " + innerException.Message, innerException)
        {
        }
    }
}
