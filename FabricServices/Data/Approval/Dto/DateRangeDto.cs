/*
 * Holds a start and an end date. The summary response uses one for each pay period.
 */
using System;

namespace Fabric.Services.Data.Approval.Dto
{
    public class DateRangeDto
    {
        public DateTime startDate { get; set; }

        public DateTime endDate { get; set; }
    }
}
