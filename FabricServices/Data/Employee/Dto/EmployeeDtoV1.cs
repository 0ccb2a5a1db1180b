/*
 * Holds an employee's id, name parts, employee number and numeric language id as get/set
 * properties, with no behaviour.
 */
using System;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Data.Employee.Dto
{
public class EmployeeDtoV1
{
	public Guid id { get; set; }
	public string firstName { get; set; }
	public string middleName { get; set; }
	public string lastName { get; set; }
	public string suffix { get; set; }
	public string employeeNumber { get; set; }
	public int languageId { get; set; }
}
}
