/*
 * A response pairs one employee with a list of weeks, and each week holds a time card header and
 * that week's records.
 */
using System.Collections.Generic;

namespace Fabric.Services.Data.TimeCard.Dto
{
    public class TimeCardResponseDto
    {
        public EmployeeDto info { get; set; }
        public IList<WeekDto> results { get; set; }
    }

    public class WeekDto
    {
        public TimeCardDto info { get; set; }
        public IList<TimeRecordDto> records { get; set; }
    }
}
