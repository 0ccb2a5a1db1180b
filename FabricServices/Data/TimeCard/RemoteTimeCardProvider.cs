/*
 * Fetches one employee's time cards between two dates through an authorized web service call, and
 * turns each weekly result into a time card holding that week's time records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Services.Data.Shared;
using Fabric.Services.TimeCard;
using Refit;

namespace Fabric.Services.Data.TimeCard
{
    /// <summary>
    /// The hours worked by one employee, as one time card per week from the web service.
    /// </summary>
    public class RemoteTimeCardProvider : BaseRemoteDataProvider, IRemoteTimeCardProvider
    {
        public RemoteTimeCardProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService)
            : base(apiUrlService, dateTimeService, sessionService) { }

        public Task<IEnumerable<Model.DataObjects.TimeCard>> Get(Guid employeeId, DateTime startDate, DateTime stopDate, DayOfWeek startDayOfWeek)
        {
            return WithAuthorization(async auth =>
            {
                var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler()) { BaseAddress = _apiUrlService.ResolveUrl() });
                var session = _sessionService.CurrentSession;
                // Dates go in the sortable yyyy-MM-ddTHH:mm:ss form; the company and signed-in
                // employee come from the session, while employeeId names whose cards are read.
                var response = await api.Get(auth, session.CompanyId, session.EmployeeId, employeeId, startDate.ToString("s"), stopDate.ToString("s"), startDayOfWeek);
                var employee = response.info.ToEmployee();
                // ToList converts inside WithAuthorization, so a conversion failure also reaches
                // the caller as a ServiceException; every week shares the one Employee built from
                // the response info.
                return response.results.Select(week => week.info.ToTimeCard(employee, week.records.Select(r => r.ToTimeRecord()).ToList())).ToList()
                    .AsEnumerable();
            });
        }
    }
}
