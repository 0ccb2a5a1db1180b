/*
 * Keeps the local schedule cache in step with the remote service for a set of employees.
 * FetchLocal reads cached schedules for the given week start. FetchRemote fetches every employee's
 * schedules for the period, replaces each employee's cached rows, and writes an empty placeholder
 * schedule for any employee the remote returned nothing for.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services.Schedule;
// ReSharper disable PossibleMultipleEnumeration

namespace Fabric.Services.Data.Schedule
{
    public class ScheduleRequest : BaseCachingRequest<Model.DataObjects.Schedule>
    {
        private readonly IEnumerable<EmployeeV2> _employees;
        private readonly (DateTime From, DateTime To) _period;
        private readonly IRemoteScheduleProvider _remoteDataProvider;
        private readonly ILocalScheduleProvider _localDataProvider;
        private readonly DateTime _startOfWeek;

        public ScheduleRequest(IEnumerable<EmployeeV2> employees, DateTime fromDate, DateTime toDate, DateTime startOfWeek, 
            ILocalScheduleProvider localDataProvider, IRemoteScheduleProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
            : base(asyncUpdate)
        {
            _employees = employees;
            _period = (fromDate, toDate);
            _startOfWeek = startOfWeek;
            _remoteDataProvider = remoteDataProvider;
            _localDataProvider = localDataProvider;
        }
        
        internal override IEnumerable<Model.DataObjects.Schedule> FetchLocal()
            => _employees.SelectMany(e => _localDataProvider.Get(e.Id, _startOfWeek)).ToArray();

        internal override async Task FetchRemote()
        {
            // Makes one remote call per employee, all run concurrently. If any call fails, WhenAll
            // throws before the cache is touched.
            var schedules = (await Task.WhenAll(_employees
                    .Select(e => _remoteDataProvider
                        .Get(e.Id, e.Id, _period.From, _period.To, _startOfWeek))))
                .SelectMany(r => r).ToList();
            // Removing first drops rows that are no longer returned, since Add only inserts or
            // replaces.
            _employees.Select(e => e.Id).ToList().ForEach(_localDataProvider.Remove);
            // Results are matched by Employee.Id. An employee with no result gets an empty Shifts
            // list stamped with the current time, so a later FetchLocal still finds a schedule for
            // that week.
            foreach ((var employee, var result) in _employees.Select(e => (e, schedules.Where(s => s.Employee.Id == e.Id))).ToList())
                if (result != null && result.Any())
                    result.ToList().ForEach(_localDataProvider.Add);
                else
                    _localDataProvider.Add(new Model.DataObjects.Schedule { Employee = employee, LastUpdated = DateTime.Now, Shifts = new List<Shift>(), StartOfWeek = _startOfWeek } );
        }
    }
}
