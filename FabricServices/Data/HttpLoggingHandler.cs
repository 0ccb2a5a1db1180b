/*
 * An HTTP handler that writes each request's method and URI to the debug log, then writes them
 * again with the numeric status once a response arrives.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Splat;

namespace Fabric.Services.Data
{
    /// <summary>
    /// Logs each request and the status that comes back.
    /// </summary>
    public class HttpLoggingHandler : DelegatingHandler
    {
        /// <summary>
        /// With no inner handler it sends through a new HttpClientHandler, so it can be an
        /// HttpClient's only handler.
        /// </summary>
        public HttpLoggingHandler(HttpMessageHandler innerHandler = null)
            : base(innerHandler ?? new HttpClientHandler())
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            LogHost.Default.Debug($"HTTP:{request.Method} {request.RequestUri}");
            var response = await base.SendAsync(request, cancellationToken);
            // Not reached when sending throws, so a failed request logs only its first line.
            LogHost.Default.Debug($"HTTP:{(int)response.StatusCode} {request.Method} {request.RequestUri}");
            return response;
        }
    }
}
