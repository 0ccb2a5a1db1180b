/*
 * A problem attached to a time record; ToTimeRecord treats a nonzero exceptionType as a problem.
 */
using System;

namespace Fabric.Services.Data.Shared.Dto
{
    public class TimeRecordProblemDto
    {
        public DateTime timeRecordTime { get; set; }
        public int exceptionType { get; set; }
    }
}
