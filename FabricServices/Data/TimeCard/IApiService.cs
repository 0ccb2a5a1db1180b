/*
 * Declares the Refit call for an employee's hours worked between two date strings; startDayOfWeek
 * is also sent as a query parameter.
 */
using System;
using System.Threading.Tasks;
using Fabric.Services.Data.TimeCard.Dto;
using Refit;

namespace Fabric.Services.Data.TimeCard
{
    internal interface IApiService
    {
        [Get("/v3/companies/{companyId}/users/{userId}/employees/{employeeId}/timecard/hoursworked")]
        Task<Fabric.Services.Data.TimeCard.Dto.TimeCardResponseDto> Get([Header("Authorization")]string authorization, Guid companyId, Guid userId, Guid employeeId, string startDate, string stopDate, DayOfWeek startDayOfWeek);
    }
}
