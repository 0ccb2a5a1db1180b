/*
 * Lists the TimeRecordError codes found for the time record at TimeRecordTime; one record may
 * carry several errors.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Model.DataObjects
{
    public enum TimeRecordError
    {
        MissingStartTime,
        MissingStopTime,
        MissingLocation,
        MissingCostCode,
        OverlappingTime,
        Unknown
    }

    public class TimeRecordProblem
    {
        public DateTime TimeRecordTime { get; set; }

        public IList<TimeRecordError> Errors { get; set; }
    }
}
