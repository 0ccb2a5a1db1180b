/*
 * Exception type that carries only a caller-supplied message.
 */
using System;

namespace Fabric.JobClock
{
    public class CharacteristicWriteException: Exception
    {
        public CharacteristicWriteException(string message): base(message)
        {
        }
    }
}
