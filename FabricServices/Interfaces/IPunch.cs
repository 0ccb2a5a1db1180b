/*
 * Pairs an IRequest for a punch batch with the remote provider; both take a BatchRequest and yield
 * a Batch.
 */
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.Interfaces
{
    public interface IPunchDataService
    {
        IRequest<Batch> Batch(BatchRequest request);
    }

    public interface IPunchRemoteDataProvider
    {
        Task<Batch> Batch(BatchRequest request);
    }
}
