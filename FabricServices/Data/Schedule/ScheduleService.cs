/*
 * Hands out schedule requests, giving each one the service's shared remote provider, local
 * provider and async updater.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services.Schedule;

namespace Fabric.Services.Data.Schedule
{
    public class ScheduleService : IScheduleService
    {
        private readonly IRemoteScheduleProvider _remoteProvider;
        private readonly ILocalScheduleProvider _localDataProvider;
        private readonly IAsyncUpdate _asyncUpdate;

        public ScheduleService(IRemoteScheduleProvider remoteDataProvider, ILocalScheduleProvider localDataProvider, IAsyncUpdate asyncUpdate)
        {
            _remoteProvider = remoteDataProvider;
            _localDataProvider = localDataProvider;
            _asyncUpdate = asyncUpdate;
        }

        public IRequest<Model.DataObjects.Schedule> Request(IEnumerable<EmployeeV2> employees, DateTime fromDate, DateTime toDate, DateTime startOfWeek)
        {
            // The employee sequence is stored without being copied, so each fetch enumerates it
            // again. The request constructor takes the local provider before the remote one.
            return new ScheduleRequest(employees, fromDate, toDate, startOfWeek, _localDataProvider, _remoteProvider, _asyncUpdate);
        }
    }
}
