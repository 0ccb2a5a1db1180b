/*
 * Runs asynchronous update work synchronously, blocking the caller until the returned task
 * finishes.
 */
using System;
using System.Threading.Tasks;

using ReactiveUI;

namespace Fabric.Services.Utils
{
    /// <summary>
    /// A synchronous updater.
    /// </summary>
    public class SyncUpdater : IAsyncUpdate
    {
        public void Update(
            Func<Task> action,
            bool spawnThread = false,
            bool ignoreResult = false)
        {
            // Both flags are ignored here; a faulted task rethrows wrapped in an
            // AggregateException.
            action().Wait();
        }
    }
}
