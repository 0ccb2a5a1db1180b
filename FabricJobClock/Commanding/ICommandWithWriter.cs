/*
 * Contract for a command that is handed a callback for writing raw byte arrays.
 */
using System;

namespace Fabric.JobClock.Commanding
{
    interface ICommandWithWriter
    {
        void SetWriter(Action<byte[]> writer);
    }
}
