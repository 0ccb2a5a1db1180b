/*
 * Builds approval requests for one employee. Each method returns a new request that carries the
 * shared remote provider and async updater captured at construction. The service makes no remote
 * call itself; each request makes its call in its own FetchRemote.
 */
using Fabric.Model.DataObjects;
using System;
using Fabric.Services.Interfaces;

namespace Fabric.Services.Data.Approval
{
    public class ApprovalDataService : IApprovalDataService
    {
        private readonly IApprovalRemoteDataProvider _remoteProvider;
        private readonly IAsyncUpdate _asyncUpdate;

        public ApprovalDataService(IApprovalRemoteDataProvider remoteDataProvider,
                                   IAsyncUpdate asyncUpdate)
        {
            _remoteProvider = remoteDataProvider;
            _asyncUpdate = asyncUpdate;
        }
        
        public IRequest<PayPeriodSummary> CurrentPayPeriodSummary(Guid employeeId)
        {
            return new CurrentSummaryRequest(employeeId, _remoteProvider, _asyncUpdate);
        }
        
        public IRequest<PayPeriodSummary> PreviousPayPeriodSummary(Guid employeeId)
        {
            return new PreviousSummaryRequest(employeeId, _remoteProvider, _asyncUpdate);
        }
        
        public IRequest<ChangeApproval> ChangeApproval(Guid employeeId, ApprovalPayPeriod payPeriod, bool approve, string deviceType, string signature, string mimetype)
        {
            return new ChangeApprovalRequest(employeeId, payPeriod, approve, deviceType, signature, mimetype, _remoteProvider, _asyncUpdate);
        }
    }
}
