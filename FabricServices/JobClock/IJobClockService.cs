/*
 * Resolves a job clock by serial at a timestamp, and writes stored clocks through Set or through
 * Update, which takes arrays keyed by Guid.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.JobClock
{
    public interface IJobClockService
    {
        Model.DataObjects.JobClock Get(string serial, DateTime timestamp);
        bool HasJobClockLE();

        void Set(IEnumerable<Model.DataObjects.JobClock> jobClocks);
        void Update(IDictionary<Guid, Model.DataObjects.JobClock[]> jobClocks);
    }
}
