/*
 * Calls the business search service with a bearer API key taken from user settings, and maps each
 * found business to a Business with its name, rating, review count, link and distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Yelp;
using Refit;

namespace Fabric.Services.Data.Yelp
{
    /// <summary>
    /// Searches the business directory (host in the yelpApiUrl setting, API key in yelpApiKey)
    /// for up to 5 businesses of the category near the place.
    /// </summary>
    public class RemoteYelpProvider : IRemoteYelpProvider
    {
        private readonly IUserSettings _userSettings;

        public RemoteYelpProvider(IUserSettings userSettings)
        {
            _userSettings = userSettings;
        }

        /// <summary>
        /// Returns a finished list; a ServiceException thrown inside passes through unchanged.
        /// </summary>
        public async Task<IEnumerable<Business>> Search(string term, string location, double? latitude, double? longitude)
        {
            try
            {
                // The setting holds only a host name, so the https scheme is added here.
                var baseAddress = new Uri("https://" + _userSettings.GetString("yelpApiUrl", "api.yelp.com"));
                var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler()) { BaseAddress = baseAddress });
                var response = await api.SearchForBusinesses("Bearer " + _userSettings.GetString("yelpApiKey", string.Empty),
                    term, location, latitude, longitude, null);
                // ToList runs the mapping inside the try, so a failure while mapping is wrapped
                // too.
                return response.businesses.Select(b => new Business
                {
                    Name = b.name,
                    Rating = b.rating,
                    ReviewCount = b.reviewCount,
                    Url = b.url,
                    Distance = b.distance
                }).ToList();
            }
            catch (Exception exception) when (!(exception is ServiceException))
            {
                // Any other failure, including a failed HTTP call, reaches the caller as a
                // ServiceException that keeps the original as its inner exception.
                throw new ServiceException(exception.Message, exception);
            }
        }
    }
}
