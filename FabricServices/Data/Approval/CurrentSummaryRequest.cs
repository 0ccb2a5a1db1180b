/*
 * Fetches the current pay period summary for one employee as an online request. FetchRemote makes
 * one provider call and wraps its single summary in a one-element array, the sequence the base
 * request works with.
 */
using Fabric.Model.DataObjects;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Services.Interfaces;

namespace Fabric.Services.Data.Approval
{
    public class CurrentSummaryRequest : BaseOnlineRequest<PayPeriodSummary>
    {
        private readonly Guid _employeeId;
        private readonly IApprovalRemoteDataProvider _remoteDataProvider;

        public CurrentSummaryRequest(Guid employeeId, IApprovalRemoteDataProvider remoteDataProvider,
                                   IAsyncUpdate asyncUpdate) : base(asyncUpdate)
        {
            _employeeId = employeeId;
            _remoteDataProvider = remoteDataProvider;
        }

        internal override async Task<IEnumerable<PayPeriodSummary>> FetchRemote()
        {
            // The same employee id is passed as both arguments of CurrentSummary.
            var summary = await _remoteDataProvider.CurrentSummary(_employeeId, _employeeId);
            return new[] { summary };
        }
    }
}
