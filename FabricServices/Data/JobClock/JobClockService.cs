/*
 * Answers job clock queries by handing each call to the local provider. Get and HasJobClockLE only
 * read, while Set and Update pass writes straight through.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.JobClock;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Services.Data.JobClock
{
    public class JobClockService : IJobClockService
    {
        private ILocalJobClockProvider _localProvider { get; }
        
        public JobClockService(ILocalJobClockProvider localDataService)
        {
            _localProvider = localDataService;
        }

        public Model.DataObjects.JobClock Get(string serial, DateTime timestamp)
        {
            // Returns the first clock the provider yields, or null when no clock with that serial
            // was issued before the timestamp.
            return _localProvider.FindBySerialIfIssuedBefore(serial, timestamp).FirstOrDefault();
        }

        public bool HasJobClockLE()
        {
            // True when any stored clock matches either of the two fixed serials.
            return _localProvider.FindByEitherSerial("52", "62").Any();
        }

        public void Set(IEnumerable<Model.DataObjects.JobClock> jobClocks)
        {
            _localProvider.Set(jobClocks);
        }
        
        public void Update(IDictionary<Guid, Model.DataObjects.JobClock[]> jobClocks)
        {
            _localProvider.Update(jobClocks);
        }
    }
}
