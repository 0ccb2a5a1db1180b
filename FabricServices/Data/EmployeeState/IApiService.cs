/*
 * Declares the Refit call for an employee's latest time record; latestDateTime is sent as an
 * already formatted string query parameter.
 */
using System;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Refit;

namespace Fabric.Services.Data.EmployeeState
{
    internal interface IApiService
    {
        [Get("/v3/companies/{companyId}/users/{userId}/employees/{employeeId}/timerecords/latest")]
        Task<Fabric.Model.DataObjects.EmployeeState> Get([Header("Authorization")]string authorization, Guid companyId, Guid userId, Guid employeeId, string latestDateTime);
    }
}
