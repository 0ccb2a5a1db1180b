/*
 * Declares the business search call; term, location, coordinates, categories and limit become
 * query parameters, and limit is five when omitted.
 */
using System.Threading.Tasks;
using Refit;

namespace Fabric.Services.Data.Yelp
{
    internal interface IApiService
    {
        [Get("/v3/businesses/search")]
        Task<Response> SearchForBusinesses([Header("Authorization")]string auth, 
            string term, 
            string location,
            double? latitude,
            double? longitude,
            string categories,
            int limit = 5
        );
    }
}
