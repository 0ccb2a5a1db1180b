/*
 * Online request that fetches a single punch batch from the remote provider.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Interfaces;

namespace Fabric.Services.Data.Punch
{
    public class BatchRequest : BaseOnlineRequest<Batch>
    {
        private readonly Model.DataObjects.BatchRequest _request;
        private readonly IPunchRemoteDataProvider _remoteDataProvider;

        public BatchRequest(Model.DataObjects.BatchRequest request, IPunchRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate) : base(asyncUpdate)
        {
            _request = request;
            _remoteDataProvider = remoteDataProvider;
        }
        
        internal override async Task<IEnumerable<Batch>> FetchRemote()
        {
            var batch = await _remoteDataProvider.Batch(_request);
            // FetchRemote returns a sequence, so the one batch is wrapped in a one-element array.
            // This class reads and writes no local store.
            return new[] { batch };
        }
    }
}
