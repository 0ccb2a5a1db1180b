using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Fabric.Services.Data
{
    /// <summary>
    /// Base of the providers that call the web service. WithAuthorization gets a bearer token from
    /// the identity service for the signed-in session (kept until it expires) and hands the
    /// Authorization header value to the request. Any failure reaches the caller as a
    /// ServiceException.
    /// </summary>
    public abstract class BaseRemoteDataProvider
    {
        protected delegate Task<T> ExecuteRequest<T>(string authorization);

        private static readonly object TokenLock = new object();
        private static (string Key, string Authorization, DateTime Expires) _token;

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
            catch (ApiException exception) when (exception.StatusCode == HttpStatusCode.Unauthorized)
            {
                lock (TokenLock) _token = default;
                throw new ServiceException("Authorization refused", exception);
            }
            catch (Exception exception) when (!(exception is ServiceException))
            {
                throw new ServiceException(exception.Message, exception);
            }
        }

        private async Task<string> Authorization()
        {
            var identityUrl = _apiUrlService.ResolveIdentityServiceUrl();
            var session = _sessionService.CurrentSession;
            var key = $"{identityUrl}|{session.CompanyId}|{session.EmployeeId}|{session.InstallId}";
            lock (TokenLock)
            {
                if (_token.Key == key && _token.Expires > _dateTimeService.Now)
                {
                    return _token.Authorization;
                }
            }

            var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler()) { BaseAddress = identityUrl });
            var response = await api.GetToken(new Request
            {
                ClientId = session.InstallId,
                CompanyId = session.CompanyId.ToString(),
                EmployeeId = session.EmployeeId.ToString()
            });
            var authorization = $"{response.token_type} {response.access_token}";
            lock (TokenLock)
            {
                _token = (key, authorization, _dateTimeService.Now.AddSeconds(response.expires_in));
            }
            return authorization;
        }
    }
}
