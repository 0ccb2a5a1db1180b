/*
 * Builds online requests that fetch the cost codes for one location. The service passes its remote
 * provider and async-update object into a new request. The request stores the location id and
 * overrides FetchRemote from BaseOnlineRequest to await the provider.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;
using Fabric.Services.Interfaces;

namespace Fabric.Services.Data.CostCode
{
public class CostCodeDataService : ICostCodeDataService
{
	private readonly ICostCodeRemoteDataProvider _remoteProvider;
	private readonly IAsyncUpdate _asyncUpdate;
	
	public CostCodeDataService(ICostCodeRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
	{
		_remoteProvider = remoteDataProvider;
		_asyncUpdate = asyncUpdate;
	}
	
	public IRequest<Fabric.Model.DataObjects.CostCode> GetForLocation(Guid locationId)
	{
		// Each call returns a fresh request that is bound to this location id.
		return new CostCodeGetForLocationRequest(locationId, _remoteProvider, _asyncUpdate);
	}
}

public class CostCodeGetForLocationRequest : BaseOnlineRequest<Fabric.Model.DataObjects.CostCode>
{
	private readonly Guid _locationId;
	private readonly ICostCodeRemoteDataProvider _remoteDataProvider;

	public CostCodeGetForLocationRequest(Guid locationId, ICostCodeRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate) : base(asyncUpdate)
	{
		_locationId = locationId;
		_remoteDataProvider = remoteDataProvider;
	}


	/// <summary>
	/// Passes the provider's sequence for the stored location back unchanged.
	/// </summary>
	internal override async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<Fabric.Model.DataObjects.CostCode>> FetchRemote()
	{
		return await _remoteDataProvider.GetForLocation(_locationId);
	}
}
}
