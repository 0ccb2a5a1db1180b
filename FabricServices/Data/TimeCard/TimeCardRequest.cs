/*
 * Loads time cards for several employees over a date range through BaseCachingRequest. FetchLocal
 * reads cached cards for each employee from the local provider. FetchRemote downloads fresh cards
 * for every employee, clears each employee's local cards and then stores the downloaded ones. The
 * employee list is enumerated again in each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fabric.Model;
using Fabric.Services.TimeCard;
using Splat;

namespace Fabric.Services.Data.TimeCard
{
    internal class TimeCardRequest : BaseCachingRequest<Model.DataObjects.TimeCard>
    {
        private readonly IEnumerable<Guid> _employeeIds;
        private readonly (DateTime FromDate, DateTime ToDate, DayOfWeek StartDayOfWeek) _period;
        private readonly ILocalTimeCardProvider _localDataProvider;
        private readonly IRemoteTimeCardProvider _remoteDataProvider;

        public TimeCardRequest(
            IEnumerable<Guid> employeeIds, 
            DateTime fromDate,
            DateTime toDate, 
            DayOfWeek startOfWeek, 
            ILocalTimeCardProvider localDataProvider, 
            IRemoteTimeCardProvider remoteDataProvider, 
            IAsyncUpdate asyncUpdate) : base(asyncUpdate)
        {
            _employeeIds = employeeIds;
            _period = (fromDate, toDate, startOfWeek);
            _localDataProvider = localDataProvider;
            _remoteDataProvider = remoteDataProvider;
        }

        internal override IEnumerable<Model.DataObjects.TimeCard> FetchLocal()
        {
            // Flattens the cards of all employees into one array, so the result is fixed at this
            // point.
            return _employeeIds.SelectMany(e => _localDataProvider.Get(e, _period.FromDate, _period.ToDate)).ToArray();
        }

        internal override async Task FetchRemote()
        {
            // All remote requests run together; if any of them fails, WhenAll throws before the
            // local cards are removed, which leaves the cache unchanged.
            var result = await Task.WhenAll(_employeeIds.Select(e => _remoteDataProvider.Get(e, _period.FromDate, _period.ToDate, _period.StartDayOfWeek)));

            //Remove all updated timecards. Prevents fragmentation in the database.
            _employeeIds.ToList().ForEach(_localDataProvider.Remove);

            //Add all results to the database
            foreach (var r in result.SelectMany(r=>r).ToList())
            {
                // A card that arrives without an Id gets a new ObjectId before storage, because
                // TimeCardRecord takes its primary key from Id.
                if (r.Id == null)
                {
                    r.Id = ObjectIdUtils.NewObjectId();
                }
                _localDataProvider.Add(r);
            }
        }
    }
}
