/*
 * Declares the Refit call for schedule shifts; entityId and the string date range go out as query
 * parameters.
 */
using System;
using System.Threading.Tasks;
using Refit;

namespace Fabric.Services.Data.Schedule
{
    internal interface IApiService
    {
        [Get("/v3/companies/{companyId}/users/{userId}/schedule/shifts")]
        Task<ResponseDto> Get([Header("Authorization")]string authorization, Guid companyId, Guid userId, Guid entityId, string fromDate, string toDate);
    }
}
