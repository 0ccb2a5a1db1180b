/*
 * Builds online requests for one employee's state, keyed by company id, employee id and a cutoff
 * time. The service passes its remote provider and async-update object into each request. In its
 * FetchRemote override, the request awaits the provider's Get with the three stored keys and wraps
 * the single result in an array.
 */
using System;
using System.Net.Http;
using Fabric.Model.DataObjects;
using Fabric.Services.EmployeeState;
using Fabric.Services.Interfaces;
using Refit;

namespace Fabric.Services.Data.EmployeeState
{
public class EmployeeStateDataService : IEmployeeStateDataService
{
	private readonly IRemoteEmployeeStateProvider _remoteProvider;
	private readonly IAsyncUpdate _asyncUpdate;

	public EmployeeStateDataService(IRemoteEmployeeStateProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
	{
		_remoteProvider = remoteDataProvider;
		_asyncUpdate = asyncUpdate;
	}

	public IRequest<Model.DataObjects.EmployeeState> Request(Guid companyId, Guid employeeId, DateTime latestDateTime)
	{
		return new EmployeeStateRequest(companyId, employeeId, latestDateTime, _remoteProvider, _asyncUpdate);
	}
}

internal class EmployeeStateRequest : BaseOnlineRequest<Model.DataObjects.EmployeeState>
{
	private readonly Guid _companyId;
	private readonly Guid _employeeId;
	private readonly DateTime _latestDateTime;
	private readonly IRemoteEmployeeStateProvider _remoteDataProvider;

	public EmployeeStateRequest(Guid companyId, Guid employeeId, DateTime latestDateTime, IRemoteEmployeeStateProvider remoteDataProvider, IAsyncUpdate asyncUpdate) : base(asyncUpdate)
	{
		_companyId = companyId;
		_employeeId = employeeId;
		_latestDateTime = latestDateTime;
		_remoteDataProvider = remoteDataProvider;
	}

	internal override async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<Model.DataObjects.EmployeeState>> FetchRemote()
	{
		Model.DataObjects.EmployeeState employeeState = await _remoteDataProvider.Get(_companyId, _employeeId, _latestDateTime);

		// The provider returns one state, but FetchRemote must yield a sequence, so the result
		// becomes a one-element array; a null result would give an array holding null.
		return new []{ employeeState };
	}
}
}
