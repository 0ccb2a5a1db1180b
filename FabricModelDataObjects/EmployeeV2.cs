using System;

namespace Fabric.Model.DataObjects
{
    /// <summary>
    /// The employee as the v3 services name its fields (schedules, pay periods, employee lists).
    /// </summary>
    public class EmployeeV2
    {
        public Guid Id { get; set; }

        public string Number { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string Suffix { get; set; }
    }
}
