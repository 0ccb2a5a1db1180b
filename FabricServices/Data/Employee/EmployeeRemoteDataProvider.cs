/*
 * Loads the company's employee list from the remote API for the signed-in session and maps each
 * DTO to an EmployeeV2 that holds only the Id and the name parts. As in the cost code provider,
 * the call runs inside WithAuthorization, and its auth value is forwarded to a Refit IApiService
 * built on a fresh logging HttpClient.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.Data.Employee.Dto;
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

namespace Fabric.Services.Data.Employee
{
    public class EmployeeRemoteDataProvider : BaseRemoteDataProvider, IEmployeeRemoteDataProvider
    {
        public EmployeeRemoteDataProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService) : base(apiUrlService, dateTimeService, sessionService) { }

        public Task<IEnumerable<EmployeeV2>> Get()
        {
            return this.WithAuthorization(async (auth) =>
            {
                var apiClient = new HttpClient(new HttpLoggingHandler()) { BaseAddress = _apiUrlService.ResolveUrl() };
                var apiService = RestService.For<IApiService>(apiClient);
                var companyId = _sessionService.CurrentSession.CompanyId;
                var employeeId = _sessionService.CurrentSession.EmployeeId;

                // The literal 1000 and "Active" are sent unchanged on every call. No paging or
                // further status filtering happens here, so whatever the API returns for those
                // arguments is the whole result.
                var result = await apiService.Get(auth, companyId, employeeId, 1000, "Active");

                // The projection is deferred, so a new set of EmployeeV2 objects is created each
                // time the returned sequence is enumerated.
                return result.Select((dto) =>
                {
                    var e = new EmployeeV2()
                    {
                        Id = dto.id,
                        FirstName = dto.firstName,
                        MiddleName = dto.middleName,
                        LastName = dto.lastName,
                        Suffix = dto.suffix,
                    };

                    return e;
                });
            });
        }
    }
}
