/*
 * Writes job clock diagnostics to the debug output under a job clock prefix; the second overload
 * appends the exception's full text.
 */
using System;

namespace Fabric.JobClock
{
    /// <summary>
    /// The job clock's diagnostic log.
    /// </summary>
    public static class Trace
    {
        public static void Message(string message)
        {
            System.Diagnostics.Debug.WriteLine($"JobClock: {message}");
        }

        public static void Message(string message, Exception exception)
        {
            Message($"{message} {exception}");
        }
    }
}
