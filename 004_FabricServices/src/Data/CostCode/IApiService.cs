using System;
using System.Threading.Tasks;
using Fabric.Services.Data.CostCode.Dto;
using Refit;

namespace Fabric.Services.Data.CostCode
{
// ReSharper disable once HollowTypeName
public interface IApiService
{
	/// <summary>
	///		Gets the work environment app data for Cost Codes for a location.
	/// </summary>
	/// <param name="authorization">The name of the authorization header.</param>
	/// <param name="companyId">The company id.</param>
	/// <param name="userId">The user id.</param>
	/// <param name="locationId">The location id.</param>
	/// <returns>The result of the API call.</returns>
	[Get("/appdata/CostCode/CostCode/v3/{locationId}")]
	Task<System.Collections.Generic.IList<CostCodeDto>> GetForLocation([Header("Authorization")]string authorization,
																		Guid companyId, Guid userId,
																		Guid locationId);
}
}
