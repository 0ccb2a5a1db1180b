/*
 * Describes one time card entry: a date, location and cost code (each as an id plus a number and
 * name), optional start and stop times, nullable regular and overtime hours, and a HasProblems
 * flag.
 */
using System;
using LiteDB;

namespace Fabric.Model.DataObjects
{
    public class TimeRecord
    {
        public ObjectId Id { get; set; }

        public DateTime Date { get; set; }

        public string LocationName { get; set; }

        public string LocationNumber { get; set; }

        public Guid LocationId { get; set; }

        public string CostCodeName { get; set; }

        public string CostCodeNumber { get; set; }

        public Guid CostCodeId { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? StopTime { get; set; }

        public double? OT1 { get; set; }

        public double? OT2 { get; set; }

        public double? Reg { get; set; }

        public bool HasProblems { get; set; }
    }
}
