/*
 * Fetches schedules from the remote API for a date range and turns each returned record into the
 * app's Schedule model. Get runs inside the base class's WithAuthorization wrapper, which supplies
 * the auth value passed to the Refit client, and takes the company id from the current session.
 * FromDto converts one record, stamping it with the caller's week start and a shared request time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Model.DataObjects;
using Fabric.Services.Schedule;
using Refit;

namespace Fabric.Services.Data.Schedule
{
    public class RemoteScheduleProvider : BaseRemoteDataProvider, IRemoteScheduleProvider
    {
        public RemoteScheduleProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService)
            : base(apiUrlService, dateTimeService, sessionService) { }

        /// <summary>
        /// Dates are sent in the sortable "s" format (yyyy-MM-ddTHH:mm:ss) with no offset, so the
        /// server reads them as given. startOfWeek is not sent and is only copied onto each result.
        /// </summary>
        public Task<IEnumerable<Fabric.Model.DataObjects.Schedule>> Get(Guid loggedInUserId, Guid filterUserId, DateTime startDate, DateTime endDate, DateTime startOfWeek)
        {
            return WithAuthorization<IEnumerable<Fabric.Model.DataObjects.Schedule>>(async (auth) =>
            {
                // A new HttpClient and Refit proxy are built on every call, with the base address
                // resolved at that moment.
                var response = await RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler(null))
                {
                    BaseAddress = _apiUrlService.ResolveUrl()
                })
                .Get(auth, _sessionService.CurrentSession.CompanyId, loggedInUserId, filterUserId, startDate.ToString("s"), endDate.ToString("s"));
                // Captured once, after the response arrives, so every schedule in one result gets
                // the same LastUpdated.
                var requestTime = DateTime.Now;
                // Select is lazy, so FromDto runs only when the caller enumerates, and again on
                // each enumeration.
                return response.results.Select(x => FromDto(x, startOfWeek, requestTime));
            });
        }

        /// <summary>
        /// dto.shifts must not be null or the Select throws. A missing locationAddress still yields
        /// a LocationAddress, with every field null.
        /// </summary>
        public Fabric.Model.DataObjects.Schedule FromDto(ScheduleDto dto, DateTime startOfWeek, DateTime requestTime)
        {
            return new Fabric.Model.DataObjects.Schedule
            {
                // The scheduling endpoint has no timestamp, so it's just the time of the request.
                LastUpdated = requestTime,
                StartOfWeek = startOfWeek,
                Employee = new EmployeeV2
                {
                    Id = dto.employeeId,
                    Number = dto.employeeNumber,
                    FirstName = dto.employeeFirstName,
                    MiddleName = dto.employeeMiddleName,
                    LastName = dto.employeeLastName,
                    Suffix = dto.employeeSuffix
                },
                Shifts = dto.shifts.Select(x => new Shift
                {
                    Id = x.shiftId,
                    FromDate = x.fromDate.DateTime,
                    ToDate = x.toDate.DateTime,
                    CostCode = new Model.DataObjects.CostCode
                    {
                        Id = x.costCodeId,
                        Number = x.costCodeNumber,
                        Name = x.costCodeName,
                        NameFrench = x.costCodeNameFrench,
                        NameSpanish = x.costCodeNameSpanish
                    },
                    Location = new Location
                    {
                        Id = x.locationId,
                        Number = x.locationNumber,
                        Name = x.locationName,
                        Address = new LocationAddress
                        {
                            AddressLine1 = x.locationAddress?.Address1,
                            AddressLine2 = x.locationAddress?.Address2,
                            City = x.locationAddress?.City,
                            State = x.locationAddress?.State,
                            Zip = x.locationAddress?.Zip,
                            Latitude = x.locationAddress?.Latitude,
                            Longitude = x.locationAddress?.Longitude,
                        }
                    }
                }).ToList()
            };
        }
    }
}
