/*
 * Runs a Yelp business search as an online request: the constructor keeps the search term,
 * location and optional coordinates, and FetchRemote hands them unchanged to the remote provider's
 * Search, with the async-update hook passed to the base class.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Yelp;

namespace Fabric.Services.Data.Yelp
{
    internal class YelpRequest : BaseOnlineRequest<Business>
    {
        private readonly string _term;
        private readonly string _location;
        private readonly double? _latitude;
        private readonly double? _longitude;
        private readonly IRemoteYelpProvider _remoteDataProvider;

        public YelpRequest(string term, string location, double? latitude, double? longitude, IRemoteYelpProvider remoteDataProvider, IAsyncUpdate asyncUpdate) : base(asyncUpdate)
        {
            _term = term;
            _location = location;
            _latitude = latitude;
            _longitude = longitude;
            _remoteDataProvider = remoteDataProvider;
        }

        /// <summary>
        /// Returns the businesses from the provider's Search as they come, without local storage.
        /// </summary>
        internal override async Task<IEnumerable<Business>> FetchRemote()
        {
            return await _remoteDataProvider.Search(_term, _location, _latitude, _longitude);
        }
    }
}
