/*
 * Resolves the base URIs for the API and for the identity service.
 */
using System;

namespace Fabric.Services
{
    public interface IApiUrlService
    {
        Uri ResolveUrl ();

        Uri ResolveIdentityServiceUrl ();
    }
}
