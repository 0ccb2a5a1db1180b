/*
 * Describes local job clock storage: Set and Update write clocks, the latter taking arrays keyed
 * by Guid, and two finders match a serial issued before a date or either of two serials.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.JobClock
{
    public interface ILocalJobClockProvider
    {
        void Set(IEnumerable<Model.DataObjects.JobClock> jobClocks);
        void Update(IDictionary<Guid, Model.DataObjects.JobClock[]> jobClocks);

        IEnumerable<Model.DataObjects.JobClock> FindBySerialIfIssuedBefore(string serial, DateTime issuedOn);
        IEnumerable<Model.DataObjects.JobClock> FindByEitherSerial(string serial1, string serial2);
    }
}
