using System;

namespace Fabric.JobClock
{
    public class InvalidStateException: Exception
    {
        /// <summary>
        /// Both arguments are ignored; the message is always the same fixed text.
        /// </summary>
        public InvalidStateException(string methodName, string stateName): base("Method not available for current state")
        {
        }
    }
}
