/*
 * Holds a time card summary: the employee, previous, current and next pay period ranges, hour
 * totals, approval availability and a list of time record problems.
 */
using System.Collections.Generic;
using Fabric.Services.Data.Shared.Dto;

namespace Fabric.Services.Data.Approval.Dto
{
    public class TimeCardSummaryResponseDto
    {
        public EmployeeDto employee { get; set; }

        public DateRangeDto previousPayPeriod { get; set; }

        public DateRangeDto currentPayPeriod { get; set; }

        public DateRangeDto nextPayPeriod { get; set; }

        /// <summary>
        /// The hour totals are nullable, so an absent total stays null instead of reading as zero.
        /// </summary>
        public double? regular { get; set; }

        public double? ot1 { get; set; }

        public double? ot2 { get; set; }

        public string approvalAvailability { get; set; }

        public IList<TimeRecordProblemDto> exceptions { get; set; }
    }
}
