/*
 * Runs an asynchronous action, with flags to spawn a thread or to ignore its result.
 */
using System;
using System.Threading.Tasks;

namespace Fabric.Services
{
    public interface IAsyncUpdate
    {
        void Update (Func<Task> action, bool spawnThread = false, bool ignoreResult = false);
    }
}
