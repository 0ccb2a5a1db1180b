/*
 * Declares the Refit call listing a user's employees; pageSize and statusFilter are not in the
 * route, so they go out as query parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Services.Data.Employee.Dto;
using Refit;

namespace Fabric.Services.Data.Employee
{
    internal interface IApiService
    {
        [Get("/v3/companies/{companyId}/users/{userId}/employees")]
        Task<IList<EmployeeDtoV1>> Get([Header("Authorization")]string authorization, Guid companyId, Guid userId, int pageSize, string statusFilter);
    }
}
