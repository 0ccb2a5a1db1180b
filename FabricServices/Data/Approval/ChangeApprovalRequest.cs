/*
 * Submits a change of approval for one employee's pay period as an online request. The constructor
 * only stores its arguments. The remote call happens in FetchRemote, which passes them unchanged
 * to the provider and returns the single result.
 */
using Fabric.Model.DataObjects;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Services.Interfaces;

namespace Fabric.Services.Data.Approval
{
    public class ChangeApprovalRequest : BaseOnlineRequest<ChangeApproval>
    {
        private readonly Guid _employeeId;
        private readonly bool _approve;
        private readonly ApprovalPayPeriod _payPeriod;
        private readonly string _deviceType;
        private readonly string _signature;
        private readonly string _mimetype;
        private readonly IApprovalRemoteDataProvider _remoteDataProvider;

        public ChangeApprovalRequest(Guid employeeId, ApprovalPayPeriod payPeriod, bool approve, string deviceType, 
            string signature, string mimetype, IApprovalRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
            : base(asyncUpdate)
        {
            _employeeId = employeeId;
            _payPeriod = payPeriod;
            _signature = signature;
            _mimetype = mimetype;
            _approve = approve;
            _deviceType = deviceType;
            _remoteDataProvider = remoteDataProvider;
        }

        /// <summary>
        /// The base request works with a sequence, so the one ChangeApproval from the provider is
        /// wrapped in an array of one. A null result from the provider becomes an array holding one
        /// null.
        /// </summary>
        internal override async Task<IEnumerable<ChangeApproval>> FetchRemote()
        {
            var change = await _remoteDataProvider.ChangeApproval(_employeeId, _payPeriod, _approve, _deviceType, _signature, _mimetype);
            return new[] { change };
        }
    }
}
