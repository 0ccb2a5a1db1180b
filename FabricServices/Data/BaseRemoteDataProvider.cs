using System;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Fabric.Services.Data
{
    /// <summary>
    /// Base of the providers that call the web service. WithAuthorization gets a bearer token from
    /// the identity service for the signed-in session and hands the Authorization header value to
    /// the request. Any failure reaches the caller as a ServiceException.
    /// </summary>
    public abstract class BaseRemoteDataProvider
    {
        protected delegate Task<T> ExecuteRequest<T>(string authorization);

        protected readonly IApiUrlService _apiUrlService;
        protected readonly IDateTimeService _dateTimeService;
        protected readonly ISessionService _sessionService;

        protected BaseRemoteDataProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService)
        {
            _apiUrlService = apiUrlService;
            _dateTimeService = dateTimeService;
            _sessionService = sessionService;
        }

        protected async Task<T> WithAuthorization<T>(ExecuteRequest<T> request)
        {
            try
            {
                return await request(await Authorization());
            }
            catch (Exception exception) when (!(exception is ServiceException))
            {
                throw new ServiceException(exception.Message, exception);
            }
        }

        private async Task<string> Authorization()
        {
            var session = _sessionService.CurrentSession;
            var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler()) { BaseAddress = _apiUrlService.ResolveIdentityServiceUrl() });
            var response = await api.GetToken(new Request
            {
                ClientId = session.InstallId,
                CompanyId = session.CompanyId.ToString(),
                EmployeeId = session.EmployeeId.ToString()
            });
            return $"{response.token_type} {response.access_token}";
        }
    }
}
