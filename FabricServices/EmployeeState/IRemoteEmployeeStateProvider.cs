/*
 * Fetches an employee's latest state asynchronously, taking the time as a DateTime.
 */
using System;
using System.Threading.Tasks;

namespace Fabric.Services.EmployeeState
{
    public interface IRemoteEmployeeStateProvider
    {
        Task<Fabric.Model.DataObjects.EmployeeState> Get(Guid companyId, Guid employeeId, DateTime latestDateTime);
    }
}
