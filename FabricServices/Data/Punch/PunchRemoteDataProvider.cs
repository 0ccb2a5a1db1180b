/*
 * Turns a batch of time entries into punch records and posts them to the API in one authorized
 * call. Batch hands its work to WithAuthorization, which supplies the auth string to the delegate.
 * The delegate builds a Refit client, makes one punch for each set Start and each set Stop time,
 * and posts those punches. The post also carries a date range and an employee list drawn from the
 * same entries. The company and employee ids for the call come from the current session.
 */
using Fabric.Assertions;
using System;
using Fabric.Model.DataObjects;
using System.Threading.Tasks;
using System.Collections.Generic;
using Fabric.Services.Interfaces;
using Refit;
using System.Linq;
using Newtonsoft.Json;

namespace Fabric.Services.Data.Punch
{
    /// <summary>
    /// Gets its URL, date and session services through the base class; this type adds only the
    /// batch punch upload.
    /// </summary>
    public class PunchRemoteDataProvider : BaseRemoteDataProvider, IPunchRemoteDataProvider
    {
        public PunchRemoteDataProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService) : base(apiUrlService, dateTimeService, sessionService)
        {
        }
   
        public Task<Model.DataObjects.Batch> Batch(Model.DataObjects.BatchRequest request)
        {
            return WithAuthorization(
                new ExecuteRequest<Model.DataObjects.Batch>(
                    async (string auth) =>
                    {
                        // A new handler, HttpClient and Refit client are built on every call, with
                        // the base address resolved each time.
                        var httpClient = new HttpLoggingHandler(null);

                        var apiClient = RestService.For<IApiService>(new System.Net.Http.HttpClient(httpClient) 
                        {
                            BaseAddress = _apiUrlService.ResolveUrl()
                        });

                        // First throws InvalidOperationException when GetEntries is empty, so an
                        // empty request fails here instead of reaching the punchList.Count check.
                        var employeeId = request.GetEntries().First().EmployeeId;
                        var breakCostCodeId = System.Guid.Parse("3e7ce3dd-ca59-4878-840b-fca2abb43411");

                        // Create a punch for the start and the stop of each entry
                        var punchList = new List<PunchCreate>();
                        foreach (var entry in request.GetEntries())
                        {
                            // DateTime.MinValue marks an unset time, so an entry with only a Stop
                            // set yields a single punch.
                            if (entry.Start != DateTime.MinValue)
                            {
                                punchList.Add(new PunchCreate
                                {
                                    rawEventTypeId = 13,
                                    employeeId = entry.EmployeeId,
                                    costCodeId = entry.CostCodeId,
                                    locationId = entry.LocationId,
                                    punchTime = entry.Start,
                                    alternateKey = 30
                                });
                            }

                            // The stop punch carries breakCostCodeId, not the entry's cost code:
                            // an entry running 08:00 to 12:00 gives an 08:00 punch with its own
                            // cost code and a 12:00 punch with the fixed one.
                            if (entry.Stop != DateTime.MinValue)
                            {
                                punchList.Add(new PunchCreate
                                {
                                    rawEventTypeId = 13,
                                    employeeId = entry.EmployeeId,
                                    costCodeId = breakCostCodeId,
                                    locationId = entry.LocationId,
                                    punchTime = entry.Stop,
                                    alternateKey = 30
                                });
                            }
                        }

                        // Only do the call if there are punches to process.   
                        if (punchList.Count > 0)
                        {
                            // The range runs from the earliest to the latest set time over all
                            // entries; an unset Start or Stop counts as the entry's other time. Each
                            // employee appears once even with several entries.
                            var punchRequest = new PunchRequestTra2
                            {
                                employeeIds = request.GetEntries().Select(e => e.EmployeeId).Distinct().ToList(),
                               
                                startDate = request.GetEntries().Min(s => s.Start != DateTime.MinValue ? s.Start : s.Stop).ToString("yyyy-MM-dd"),
                                endDate = request.GetEntries().Max(s => s.Stop != DateTime.MinValue ? s.Stop : s.Start).ToString("yyyy-MM-dd"),                              
                                creates = punchList
                            };

                            // The company and employee ids in the call come from the session, not
                            // from the entries, and the response is not read.
                            await apiClient.PostTimeRecordTra2(auth, _sessionService.CurrentSession.CompanyId, _sessionService.CurrentSession.EmployeeId, punchRequest, true);    
                        }                                          

                        // Returns a new, empty Batch whether or not a post was made.
                        return new Model.DataObjects.Batch();
                    }));
        }
    }
}
