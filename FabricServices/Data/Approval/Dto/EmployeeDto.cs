/*
 * Holds an employee's id, number and name parts. The number is kept as text, not as a numeric
 * value.
 */
using System;

namespace Fabric.Services.Data.Approval.Dto
{
    public class EmployeeDto
    {
        public Guid id { get; set; }

        public string number { get; set; }

        public string firstName { get; set; }

        public string middleName { get; set; }

        public string lastName { get; set; }

        public string suffix { get; set; }
    }
}
