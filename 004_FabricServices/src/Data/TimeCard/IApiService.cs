using System;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Fabric.Model;
using Refit;
using Splat;
using Fabric.Model.Validation;
using Fabric.Services.Data.TimeCard.Dto;
using Newtonsoft.Json;
using Fabric.Services.Data.Shared;

namespace Fabric.Services.Data.TimeCard
{
    /// <summary>
    /// Every request from this interface carries this user agent header.
    /// </summary>
    [Headers("User-Agent: Fabric App/92 ( https://vendor.example )")]
    public interface IApiService
    {
        /// <summary>
        /// The company and user ids are bound to the URL or query by Refit, since only the employee
        /// id appears in the route template.
        /// </summary>
        [Get("/v1/timecard/employee/{employeeId}/timecard")]
        [Headers("Content-Type: application/json; charset=utf-8", "Authorization: Bearer")]
        Task<TimeCardResponseDto> Get([Header("Authorization")] string authorization, Guid companyId, Guid userId, Guid employeeId, [AliasAs("startDate")]string startDate, [AliasAs("stopDate")]string stopDate, [AliasAs("startDayOfWeek")]DayOfWeek startDayOfWeek);
    }
}
