/*
 * Declares approval access in two layers: the data service hands out IRequest objects, while the
 * remote provider returns Tasks for the same summaries and approval changes.
 */
using System;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.Interfaces
{
    /// <summary>
    /// Each value is a pay-period offset from the current one, so Current is 0 and Previous is -1.
    /// </summary>
    public enum ApprovalPayPeriod
    {
        Current = 0,
        Previous = -1,
    }

    public interface IApprovalDataService
    {
        IRequest<PayPeriodSummary> CurrentPayPeriodSummary(Guid employeeId);
        IRequest<PayPeriodSummary> PreviousPayPeriodSummary(Guid employeeId);

        /// <summary>
        /// The signature travels with its mimetype, and approve chooses between approving and
        /// unapproving the chosen pay period.
        /// </summary>
        IRequest<ChangeApproval> ChangeApproval(Guid employeeId, ApprovalPayPeriod payPeriod, bool approve, string deviceType, string signature, string mimetype);
    }

    public interface IApprovalRemoteDataProvider
    {
        Task<PayPeriodSummary> CurrentSummary(Guid userId, Guid employeeId);
        Task<PayPeriodSummary> PreviousSummary(Guid userId, Guid employeeId);
        Task<ChangeApproval> ChangeApproval(Guid employeeId, ApprovalPayPeriod payPeriod, bool approve, string deviceType, string signature, string mimetype);
    }
}
