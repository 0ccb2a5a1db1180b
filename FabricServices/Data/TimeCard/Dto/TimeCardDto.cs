/*
 * A time card header with its employee and its list of records.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services.Data.TimeCard.Dto
{
    public class TimeCardDto : ICloneable
    {
        public string id { get; set; }
        public EmployeeDto employee { get; set; }
        public DateTime startOfWeek { get; set; }
        public DateTime lastUpdated { get; set; }
        public IList<TimeRecordDto> timeRecords { get; set; }

        /// <summary>
        /// MemberwiseClone copies references, so the clone shares the same employee object and
        /// timeRecords list with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
