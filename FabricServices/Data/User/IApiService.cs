/*
 * Declares the Refit call recording privacy policy acceptance; it returns the raw
 * HttpResponseMessage, and userId here is a string, not a Guid.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Services.Data.User;
using Refit;

namespace Fabric.Services.Data.User
{
    internal interface IApiService
    {
        [Post("/v3/companies/{companyId}/users/{userId}/privacypolicy/accepted")]
        Task<HttpResponseMessage> AcceptPrivacyPolicy([Header("Authorization")]string authorization, Guid companyId, string userId, [Body]Request request);
    }
}
