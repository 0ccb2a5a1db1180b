namespace Fabric.Model.DataObjects
{
    /// <summary>
    /// The employee's latest time record state, as the employee state service returns it.
    /// </summary>
    public class EmployeeState
    {
    }
}
