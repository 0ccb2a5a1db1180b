/*
 * Builds the HTTPS base addresses for the identity server and the API from host names kept in user
 * settings, each read with a built-in default host.
 */
using System;
using Fabric.Services.Interfaces;

namespace Fabric.Services
{
    public class ApiUrlService : IApiUrlService
    {
        private readonly IUserSettings _userSettings;

        public ApiUrlService(IUserSettings userSettings)
        {
            _userSettings = userSettings;
        }

        public Uri ResolveIdentityServiceUrl()
        {
            var identityServerUrl = _userSettings.GetString("identityServerUrl", "login.timeclock.example");

            if (String.IsNullOrEmpty(identityServerUrl))
            {
                throw new Exception("IdentityServerUrlKey not set");
            }

            return new Uri("https://" + identityServerUrl);
        }

        public Uri ResolveUrl()
        {
            var connectApiUrl = _userSettings.GetString("connectApiUrl", "api.timeclock.example");

            if (String.IsNullOrEmpty(connectApiUrl))
			{
				throw new Exception("ConnectApiUrlKey not set");
			}

            return new Uri("https://" + connectApiUrl);
        }
    }
}
