/*
 * Declares the Refit client for pay-period approval: one GET reads an employee's time-card summary
 * and one POST changes that employee's approval.
 */
using System;
using System.Threading.Tasks;
using Fabric.Services.Data.Approval.Dto;
using Refit;

namespace Fabric.Services.Data.Approval
{
    internal interface IApiService
    {
        /// <summary>
        /// Refit fills the braced route parts from same-named arguments and sends payPeriod as a
        /// query string.
        /// </summary>
        [Get("/v3/companies/{companyId}/users/{userId}/employees/{employeeId}/timecard/summary")]
        Task<TimeCardSummaryResponseDto> TimeCardSummary([Header("Authorization")]string authorization, Guid companyId, Guid userId, Guid employeeId, [Query("payPeriod")]int payPeriod);

        [Post("/v3/companies/{companyId}/users/{userId}/approvals/{employeeId}")]
        Task<ChangeApprovalResponseDto> ApprovePayPeriod([Header("Authorization")]string authorization, Guid companyId, Guid userId, Guid employeeId, [Body]ChangeApprovalRequestDto body);
    }
}
