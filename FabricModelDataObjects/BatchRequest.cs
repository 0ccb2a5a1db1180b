/*
 * Builds back-to-back time entries for one employee at one location. The constructor fixes the
 * employee, the location and the first start time. Each AddEntry call appends a record that begins
 * where the previous one ended. GetEntries exposes the accumulated records through the read-only
 * IBatchEntry view.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Model.DataObjects
{
    public class BatchRequest
    {
        #region Private fields

        private readonly Guid _employeeId;

        private readonly Guid _locationId;

        private readonly List<TimeRecord> _records;

        private DateTime _currentTime;

        #endregion

        #region Constructors

        public BatchRequest(DateTime startTime, Guid employeeId, Guid locationId)
        {
            _records = new List<TimeRecord>();

            _currentTime = startTime;
            _employeeId = employeeId;
            _locationId = locationId;
        }

        #endregion

        #region Public methods

        public void AddEntry(int hours, Guid costCodeId)
        {
            // Stop falls one second short of the hour boundary, so it never equals the next
            // entry's Start; for example, a start of 08:00 with hours 2 gives 08:00 to 09:59:59.
            var entry = new TimeRecord
            {
                Start = _currentTime,
                Stop = _currentTime.AddHours(hours).Subtract(new TimeSpan(0, 0, 1)),
                EmployeeId = _employeeId,
                LocationId = _locationId,
                CostCodeId = costCodeId
            };

            _records.Add(entry);
            // The cursor advances by the full hours, so in that example the next entry starts at
            // 10:00.
            _currentTime = _currentTime.AddHours(hours);

        }

        public IEnumerable<IBatchEntry> GetEntries()
        {
            return _records;
        }

        #endregion

        #region Nested types

        public class TimeRecord : IBatchEntry
        {
            public DateTime Start { get; set; }

            public DateTime Stop { get; set; }

            public Guid EmployeeId { get; set; }

            public Guid LocationId { get; set; }

            public Guid CostCodeId { get; set; }
        }

        public interface IBatchEntry
        {
            DateTime Start { get; }

            DateTime Stop { get; }

            Guid EmployeeId { get; }

            Guid LocationId { get; }

            Guid CostCodeId { get; }
        }

        #endregion
    }
}
