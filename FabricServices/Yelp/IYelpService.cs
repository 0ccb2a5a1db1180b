/*
 * Wraps the same business search in an IRequest, taking term, location and optional coordinates.
 */
using System.Reactive.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.Yelp
{
    public interface IYelpService
    {
        IRequest<Model.DataObjects.Business> Request(string term, string location, double? latitude, double? longitude);
    }
}
