using System;
using System.Threading.Tasks;
using Fabric.Services.Data.Employee.Dto;
using Refit;

namespace Fabric.Services.Data.Employee
{
	// ReSharper disable once HollowTypeName
public interface IApiService
{
	/// <summary>
	///		Gets the work environment app data for Employee.
	/// </summary>
	/// <param name="authorization">The name of the authorization header.</param>
	/// <param name="companyId">The company id.</param>
	/// <param name="userId">The user id.</param>
	/// <param name="pageSize">The number of records to read in a batch (50 is good)</param>
	/// <returns>The result of the API call.</returns>
	[Get("/appdata/Employee/Employee/v1")]
	Task<System.Collections.Generic.IList<EmployeeDtoV1>> Get([Header("Authorization")] string authorization,
															   Guid companyId, Guid userId, int pageSize, string statusFilter);
}
}
