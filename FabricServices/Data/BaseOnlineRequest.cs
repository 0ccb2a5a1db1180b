/*
 * Runs a fetch from the web service through IAsyncUpdate and reports it to callbacks held by a
 * disposable subscription. Execute wraps the callbacks in a RequestSubscription, queues work that
 * awaits FetchRemote, then calls Next and Completed on the subscription, and routes any exception
 * to Error. Disposing the returned subscription clears the callbacks, so any later result is
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fabric.Services.Data
{
    /// <summary>
    /// A request served by the web service alone: one onNext with the fetched items, then
    /// onCompleted, or onError with what failed.
    /// </summary>
    public abstract class BaseOnlineRequest<TDataObject> : IRequest<TDataObject>
    {
        private readonly IAsyncUpdate _asyncUpdate;

        protected BaseOnlineRequest(IAsyncUpdate asyncUpdate)
        {
            _asyncUpdate = asyncUpdate;
        }

        internal abstract Task<IEnumerable<TDataObject>> FetchRemote();

        public IDisposable Execute(Action<IEnumerable<TDataObject>> onNext, Action<Exception> onError, Action onCompleted)
        {
            var subscription = new RequestSubscription<TDataObject>(onNext, onError, onCompleted);
            _asyncUpdate.Update(async () =>
            {
                try
                {
                    // The whole fetch is awaited first, so onNext gets every item in a single
                    // call.
                    subscription.Next(await FetchRemote());
                    subscription.Completed();
                }
                catch (Exception exception)
                {
                    // Exceptions thrown by onNext or onCompleted are caught here too, so onError
                    // can follow them.
                    subscription.Error(exception);
                }
            });
            return subscription;
        }
    }

    /// <summary>
    /// The callbacks of one Execute; disposing drops them, so a late result reaches no one.
    /// </summary>
    internal class RequestSubscription<TDataObject> : IDisposable
    {
        private Action<IEnumerable<TDataObject>> _onNext;
        private Action<Exception> _onError;
        private Action _onCompleted;

        public RequestSubscription(Action<IEnumerable<TDataObject>> onNext, Action<Exception> onError, Action onCompleted)
        {
            _onNext = onNext;
            _onError = onError;
            _onCompleted = onCompleted;
        }

        /// <summary>
        /// The null check skips a callback that was passed as null or cleared by Dispose.
        /// </summary>
        public void Next(IEnumerable<TDataObject> items) => _onNext?.Invoke(items);

        public void Error(Exception exception) => _onError?.Invoke(exception);

        public void Completed() => _onCompleted?.Invoke();

        public void Dispose()
        {
            _onNext = null;
            _onError = null;
            _onCompleted = null;
        }
    }
}
