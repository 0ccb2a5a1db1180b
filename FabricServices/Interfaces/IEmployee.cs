/*
 * Pairs an IRequest-based employee listing with the remote provider that returns the same
 * EmployeeV2 items as a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.Interfaces
{
    public interface IEmployeeDataService
    {
        IRequest<EmployeeV2> Get();
    }

    public interface IEmployeeRemoteDataProvider
    {
        Task<IEnumerable<EmployeeV2>> Get();
    }
}
