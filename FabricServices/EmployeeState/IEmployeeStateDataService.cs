/*
 * Exposes an employee's latest state as an IRequest, given a company, an employee and a cutoff
 * time.
 */
using System;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.EmployeeState
{
    public interface IEmployeeStateDataService
    {
        IRequest<Fabric.Model.DataObjects.EmployeeState> Request(Guid companyId, Guid employeeId, DateTime latestDateTime);
    }
}
