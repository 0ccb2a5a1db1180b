/*
 * Sends the accepted policy version, the current time and the install id to the web service,
 * authorized by WithAuthorization.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Services.User;
using Refit;

namespace Fabric.Services.Data.User
{
    /// <summary>
    /// Records with the web service that the signed-in employee accepted a privacy policy version
    /// on this installation.
    /// </summary>
    public class RemotePrivacyPolicyProvider : BaseRemoteDataProvider, IRemotePrivacyPolicyProvider
    {
        public RemotePrivacyPolicyProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService)
            : base(apiUrlService, dateTimeService, sessionService) { }

        public Task AcceptPrivacyPolicy(string version)
        {
            return WithAuthorization(async auth =>
            {
                var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler()) { BaseAddress = _apiUrlService.ResolveUrl() });
                var session = _sessionService.CurrentSession;
                // The employee id is sent as text here, while the company id is passed as it is.
                var response = await api.AcceptPrivacyPolicy(auth, session.CompanyId, session.EmployeeId.ToString(),
                    new Request { Date = _dateTimeService.Now, Version = version, DeviceId = session.InstallId });
                // A non-success status throws here and is wrapped as a ServiceException; returning
                // the response gives the lambda the result type that WithAuthorization needs.
                return response.EnsureSuccessStatusCode();
            });
        }
    }
}
