using System;

namespace Fabric.Model.DataObjects
{
    /// <summary>
    /// The employee a time card belongs to, as the time card service names its fields.
    /// </summary>
    public class Employee
    {
        public Guid EmployeeId { get; set; }

        public string EmployeeNumber { get; set; }

        public string EmployeeFirstName { get; set; }

        public string EmployeeMiddleName { get; set; }

        public string EmployeeLastName { get; set; }

        public string EmployeeSuffix { get; set; }
    }
}
