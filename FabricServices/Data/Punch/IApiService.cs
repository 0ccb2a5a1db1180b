/*
 * Declares the Refit call that posts a punch body; the batch flag travels as a query parameter.
 */
using System;
using System.Threading.Tasks;
using Refit;

namespace Fabric.Services.Data.Punch
{
    internal interface IApiService
    {
        [Post("/v3/companies/{companyId}/users/{userId}/punch")]
        Task PostTimeRecordTra2([Header("Authorization")]string authorization, Guid companyId, Guid userId, [Body]PunchRequestTra2 punch, bool batch);
    }
}
