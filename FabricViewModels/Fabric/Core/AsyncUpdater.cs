/*
 * Starts an async action inline or on the thread pool without awaiting it.
 */
using System;
using System.Threading.Tasks;
using Fabric.Extensions;
using Fabric.Services;

namespace Fabric.Core
{
    public class AsyncUpdater : IAsyncUpdate
    {
        public void Update(Func<Task> action, bool spawnThread = false, bool ignoreResult = true)
        {
            // When ignoreResult is true the returned task is dropped; otherwise it is handed to
            // Forget.
            var callback = ignoreResult ? (Action) (() => { action(); }) : () => action().Forget();
            if (spawnThread)
            {
                Task.Run(callback);   
            }
            else
            {
                callback();   
            }
        }
    }
}
