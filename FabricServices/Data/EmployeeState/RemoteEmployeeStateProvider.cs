/*
 * Fetches one employee's state from the remote API as of a given time, with the request made as
 * the employee in the current session. Unlike the other providers, it takes explicit company and
 * target employee ids and configures Refit with a camel-case Newtonsoft serializer.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.EmployeeState;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Model;

namespace Fabric.Services.Data.EmployeeState
{
    public class RemoteEmployeeStateProvider : BaseRemoteDataProvider, IRemoteEmployeeStateProvider
    {
        public RemoteEmployeeStateProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService) : base(apiUrlService, dateTimeService, sessionService) { }

        public Task<Model.DataObjects.EmployeeState> Get(Guid companyId, Guid employeeId, DateTime latestDateTime)
        {
            return this.WithAuthorization(async (auth) =>
            {
                // With this contract resolver, Refit reads and writes JSON property names in camel
                // case.
                var settings = new RefitSettings(new NewtonsoftJsonContentSerializer(new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                }));
                var apiClient = new HttpClient(new HttpLoggingHandler()) { BaseAddress = _apiUrlService.ResolveUrl() };
                // Both the session's own EmployeeId and the target employeeId are sent. The "s"
                // format gives yyyy-MM-ddTHH:mm:ss with no offset, so the DateTime's Kind is not
                // conveyed.
                return await RestService.For<IApiService>(apiClient, settings).Get(auth, companyId, _sessionService.CurrentSession.EmployeeId, employeeId, latestDateTime.ToString("s"));
            });
        }
    }
}
