/*
 * Declares the Refit call that fetches the cost code list for one location, whose route segment is
 * named viewsets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Services.Data.CostCode.Dto;
using Refit;

namespace Fabric.Services.Data.CostCode
{
    internal interface IApiService
    {
        [Get("/v3/companies/{companyId}/users/{userId}/locations/{locationId}/viewsets")]
        Task<IList<CostCodeDto>> GetForLocation([Header("Authorization")]string authorization, Guid companyId, Guid userId, Guid locationId);
    }
}
