/*
 * Holds an employee's weekly time records under a LiteDB ObjectId.
 */
using System;
using System.Collections.Generic;
using LiteDB;

namespace Fabric.Model.DataObjects
{
    public class TimeCard : ICloneable
    {
        public ObjectId Id { get; set; }

        public Employee Employee { get; set; }

        public DateTime StartOfWeek { get; set; }

        public DateTime LastUpdated { get; set; }

        public IList<TimeRecord> TimeRecords { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the same Employee and TimeRecords list
        /// objects with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
