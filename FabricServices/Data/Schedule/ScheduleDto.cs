/*
 * Shapes for schedule data: a ResponseDto holds schedules, each schedule names one employee and
 * lists shifts, and each shift carries its cost code and its location with an address.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services.Data.Schedule
{
    public class ScheduleDto
    {
        public Guid employeeId;
        public string employeeNumber;
        public string employeeFirstName;
        public string employeeMiddleName;
        public string employeeLastName;
        public string employeeSuffix;
        public IList<ShiftDto> shifts;
    }

    public class ShiftDto
    {
        public Guid shiftId;
        /// <summary>
        /// DateTimeOffset keeps the offset of each shift boundary along with the instant.
        /// </summary>
        public DateTimeOffset fromDate;
        public DateTimeOffset toDate;

        public Guid costCodeId;
        public string costCodeNumber;
        public string costCodeName;
        public string costCodeNameSpanish;
        public string costCodeNameFrench;

        public Guid locationId;
        public string locationNumber;
        public string locationName;
        public LocationAddressDto locationAddress;
    }

    public class LocationAddressDto
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        /// <summary>
        /// The coordinates are nullable, so an address can exist without a position.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }

    /// <summary>
    /// It has no access modifier, so this wrapper is internal to its assembly.
    /// </summary>
    class ResponseDto
    {
        public IEnumerable<ScheduleDto> results { get; set; }
    }
}
