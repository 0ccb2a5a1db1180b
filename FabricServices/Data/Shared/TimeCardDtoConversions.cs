/*
 * Turns time card transfer objects into model objects through extension methods, and parses string
 * ids into LiteDB ObjectIds through StringToObjectId. ToTimeCard takes an employee and time
 * records the caller has already converted, instead of reading them from the DTO.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.Data.TimeCard.Dto;
using LiteDB;
using System.Collections.Generic;

namespace Fabric.Services.Data.Shared
{
    public static class TimeCardDtoConversions
    {
        /// <summary>
        /// A blank id throws ServiceException when required and gives null otherwise; for example,
        /// "  " with required false returns null, while any other text goes to the ObjectId
        /// constructor.
        /// </summary>
        public static ObjectId StringToObjectId(string id, bool required = true)
        {
            if (required && string.IsNullOrWhiteSpace(id))
            {
                throw new ServiceException("An id guid is required");
            }

            return string.IsNullOrWhiteSpace(id) ? null : new ObjectId(id);
        }

        public static Model.DataObjects.Employee ToEmployee(this EmployeeDto dto)
        {
            // Only EmployeeId and the name fields are copied; TimeCardRecord later reads
            // EmployeeId for its column.
            return new Model.DataObjects.Employee
            {
                EmployeeId = dto.employeeId,
                EmployeeFirstName = dto.employeeFirstName,
                EmployeeMiddleName = dto.employeeMiddleName,
                EmployeeLastName = dto.employeeLastName,
                EmployeeSuffix = dto.employeeSuffix,
                EmployeeNumber = dto.employeeNumber,
            };
        }

        public static TimeRecord ToTimeRecord(this TimeRecordDto dto)
        {

            // The id may be blank and then becomes null. HasProblems is true only when exceptions
            // exists with a nonzero exceptionType, so a type of 0 or a missing object both give
            // false.
            return new TimeRecord
            {
                Id = StringToObjectId(dto.id, false),
                Date = dto.date,
                LocationName = dto.locationName,
                LocationNumber = dto.locationNumber,
                LocationId = dto.locationId,
                CostCodeName = dto.costCodeName,
                CostCodeNumber = dto.costCodeNumber,
                CostCodeId = dto.costCodeId,
                StartTime = dto.startTime,
                StopTime = dto.stopTime,
                OT1 = dto.ot1,
                OT2 = dto.ot2,
                Reg = dto.reg,
                HasProblems = dto.exceptions != null && dto.exceptions.exceptionType != 0
            };
        }

        public static Model.DataObjects.TimeCard ToTimeCard(
            this TimeCardDto dto,
            Model.DataObjects.Employee employee,
            IList<TimeRecord> timeRecords)
        {
            return new Model.DataObjects.TimeCard
            {
                Id = StringToObjectId(dto.id, false),
                LastUpdated = dto.lastUpdated,
                StartOfWeek = dto.startOfWeek,
                Employee = employee,
                TimeRecords = timeRecords
            };
        }
    }
}
