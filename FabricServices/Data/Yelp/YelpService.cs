/*
 * Creates Yelp search requests, sharing one remote provider and async-update hook with every
 * request it builds; each call to Request returns a new YelpRequest and does not run the search
 * itself.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.Yelp;

namespace Fabric.Services.Data.Yelp
{
    public class YelpService : IYelpService
    {
        private readonly IRemoteYelpProvider _remoteProvider;
        private readonly IAsyncUpdate _asyncUpdate;

        public YelpService(IRemoteYelpProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
        {
            _remoteProvider = remoteDataProvider;
            _asyncUpdate = asyncUpdate;
        }

        public IRequest<Business> Request(string term, string location, double? latitude, double? longitude)
        {
            return new YelpRequest(term, location, latitude, longitude, _remoteProvider, _asyncUpdate);
        }
    }
}
