/*
 * Declares the token request, posting a Request form-URL-encoded to /connect/token.
 */
using System.Threading.Tasks;
using Refit;

namespace Fabric.Services.Data
{
    internal interface IApiService
    {
        [Post("/connect/token")]
        Task<Response> GetToken([Body(BodySerializationMethod.UrlEncoded)] Request request);
    }
}
