using System;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Refit;

namespace Fabric.Services.Data.EmployeeState
{
	// ReSharper disable once HollowTypeName
internal interface IApiService
{
	/// <summary>
	///		Gets the work environment app data for a just an EmployeeState.
	/// </summary>
	/// <param name="authorization">The name of the authorization header.</param>
	/// <param name="companyId">The company id.</param>
	/// <param name="userId">The user id.</param>
	/// <param name="employeeId">The employee id.</param>
	/// <param name="latestDateTime">The lastest date of the EmployeeStateRecords we expect (used to control whether a new one is returned or an empty object - older format or none).</param>
	/// <returns>The result of the API call.</returns>
	[Post("/appdata/Employee/EmployeeState/v1/EmployeeState/Get")]
	Task<Fabric.Model.DataObjects.EmployeeState> Get([Header("Authorization")]string authorization,
															 Guid companyId, Guid userId, Guid employeeId, string latestDateTime);
}
}
