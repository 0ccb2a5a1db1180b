/*
 * Hands out online requests for employees. Get builds an EmployeeGetRequest that holds the remote
 * provider, and its FetchRemote override awaits the provider's Get. The async-update object goes
 * to the BaseOnlineRequest base.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services.Interfaces;

namespace Fabric.Services.Data.Employee
{
// ReSharper disable once UnusedMember.Global
public class EmployeeDataService : IEmployeeDataService
{
	private readonly IEmployeeRemoteDataProvider _remoteProvider;

	private readonly IAsyncUpdate _asyncUpdate;

	public EmployeeDataService(IEmployeeRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
	{
		_remoteProvider = remoteDataProvider;
		_asyncUpdate = asyncUpdate;
	}

	public IRequest<EmployeeV2> Get()
	{
		// Each call returns a fresh request whose constructor only stores the provider.
		return new EmployeeGetRequest(_remoteProvider, _asyncUpdate);
	}
}

public class EmployeeGetRequest : BaseOnlineRequest<EmployeeV2>
{
	private readonly IEmployeeRemoteDataProvider _remoteDataProvider;

	public EmployeeGetRequest(IEmployeeRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate) : base(asyncUpdate)
	{
		_remoteDataProvider = remoteDataProvider;
	}

	internal override async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<EmployeeV2>> FetchRemote()
	{
		return await _remoteDataProvider.Get();
	}
}
}
