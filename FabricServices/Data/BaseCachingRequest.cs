using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fabric.Services.Data
{
    /// <summary>
    /// A request served from the local cache and refreshed from the web service: onNext with the
    /// cached items, then FetchRemote refreshes the cache and onNext gives the cached items again
    /// before onCompleted. When the refresh fails, onError follows the cached items.
    /// </summary>
    public abstract class BaseCachingRequest<TDataObject> : IRequest<TDataObject>
    {
        private readonly IAsyncUpdate _asyncUpdate;

        protected BaseCachingRequest(IAsyncUpdate asyncUpdate)
        {
            _asyncUpdate = asyncUpdate;
        }

        internal abstract IEnumerable<TDataObject> FetchLocal();

        internal abstract Task FetchRemote();

        public IDisposable Execute(Action<IEnumerable<TDataObject>> onNext, Action<Exception> onError, Action onCompleted)
        {
            var subscription = new RequestSubscription<TDataObject>(onNext, onError, onCompleted);
            _asyncUpdate.Update(async () =>
            {
                try
                {
                    subscription.Next(FetchLocal());
                    await FetchRemote();
                    subscription.Next(FetchLocal());
                    subscription.Completed();
                }
                catch (Exception exception)
                {
                    subscription.Error(exception);
                }
            });
            return subscription;
        }
    }
}
