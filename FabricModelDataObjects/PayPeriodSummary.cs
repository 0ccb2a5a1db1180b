/*
 * Summarizes one employee's pay period: the date range, nullable regular and two overtime hour
 * totals, the approval flags and a list of time record problems.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Model.DataObjects
{
    public class PayPeriodSummary
    {
        public EmployeeV2 Employee { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime StopDate { get; set; }

        public double? Reg { get; set; }

        public double? OT1 { get; set; }

        public double? OT2 { get; set; }

        public bool IsApproved { get; set; }

        public bool CanChangeApproval { get; set; }

        public IList<TimeRecordProblem> Problems { get; set; }
    }
}
