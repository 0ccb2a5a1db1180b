/*
 * Searches businesses by term plus a text location and optional coordinates, returning Business
 * items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fabric.Services.Yelp
{
    public interface IRemoteYelpProvider
    {
        Task<IEnumerable<Model.DataObjects.Business>> Search(string term, string location, double? latitude, double? longitude);
    }
}
