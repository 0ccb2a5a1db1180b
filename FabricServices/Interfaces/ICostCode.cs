/*
 * Pairs an IRequest-based cost code lookup by location with the Task-based remote provider that
 * fetches the same list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Data;

namespace Fabric.Services.Interfaces
{
    public interface ICostCodeDataService
    {
        IRequest<Fabric.Model.DataObjects.CostCode> GetForLocation(Guid locationId);
    }

    public interface ICostCodeRemoteDataProvider
    {
        Task<IEnumerable<Fabric.Model.DataObjects.CostCode>> GetForLocation(Guid locationId);
    }
}
