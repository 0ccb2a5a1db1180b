/*
 * Fetches the cost codes for one location from the remote API on behalf of the signed-in employee
 * and turns the active ones into model cost codes. The request runs inside the base class's
 * WithAuthorization wrapper, whose auth value is passed as the first argument to the
 * Refit-generated IApiService.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.Data.EmployeeState;
using Fabric.Services.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Refit;
using System;
using System.Net.Http;
using System.Reactive;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Fabric.Services.Data.CostCode.Dto;

namespace Fabric.Services.Data.CostCode
{
    public class CostCodeRemoteDataProvider : BaseRemoteDataProvider, ICostCodeRemoteDataProvider
    {
        public CostCodeRemoteDataProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService) : base(apiUrlService, dateTimeService, sessionService) { }

        public Task<IEnumerable<Model.DataObjects.CostCode>> GetForLocation(Guid locationId)
        {
            return this.WithAuthorization(async (auth) =>
            {
                // A new HttpClient with a logging handler is built on every call. It points at
                // whatever base URL the URL service resolves at that moment, so a changed URL
                // takes effect on the next call.
                var apiClient = new HttpClient(new HttpLoggingHandler()) { BaseAddress = _apiUrlService.ResolveUrl() };
                var apiService = RestService.For<IApiService>(apiClient);
                var companyId = _sessionService.CurrentSession.CompanyId;
                var employeeId = _sessionService.CurrentSession.EmployeeId;

                var result = await apiService.GetForLocation(auth, companyId, employeeId, locationId);

                // Inactive codes are dropped, and description becomes Name. Where and Select are
                // deferred, so the filtering and mapping run only when the caller enumerates the
                // result, and again on each later enumeration.
                return result.Where(z => z.isActive).Select(y => new Model.DataObjects.CostCode()
                {
                    Name = y.description,
                    Id = y.id
                });
            });
        }
    }
}
