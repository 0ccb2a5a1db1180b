/*
 * Builds time-card requests, holding the local provider, remote provider and async-update hook
 * given at construction and passing those same instances to every TimeCardRequest it creates,
 * along with the employees, date range and first day of the week.
 */
using System;
using System.Collections.Generic;
using Fabric.Assertions;
using Fabric.Services.TimeCard;

namespace Fabric.Services.Data.TimeCard
{
    public class TimeCardDataService : ITimeCardService
    {
        private readonly ILocalTimeCardProvider _localProvider;
        private readonly IRemoteTimeCardProvider _remoteProvider;
        private readonly IAsyncUpdate _asyncUpdate;

        public TimeCardDataService(ILocalTimeCardProvider localDataProvider, IRemoteTimeCardProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
        {
            _localProvider = localDataProvider;
            _remoteProvider = remoteDataProvider;
            _asyncUpdate = asyncUpdate;
        }

        /// <summary>
        /// Each call returns a new request; nothing is read from either provider here.
        /// </summary>
        public IRequest<Model.DataObjects.TimeCard> Request(IEnumerable<Guid> employeeIds, DateTime fromDate, DateTime toDate, DayOfWeek startOfWeek)
        {
            return new TimeCardRequest(employeeIds, fromDate, toDate, startOfWeek, _localProvider, _remoteProvider, _asyncUpdate);
        }
    }
}
