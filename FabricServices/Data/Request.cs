using Refit;

namespace Fabric.Services.Data
{
    /// <summary>
    /// The identity service's token request: this app installation asks for a token for the
    /// signed-in employee of its company.
    /// </summary>
    internal class Request
    {
        [AliasAs("grant_type")] public string GrantType { get; set; } = "client_credentials";

        [AliasAs("client_id")] public string ClientId { get; set; }

        [AliasAs("company_id")] public string CompanyId { get; set; }

        [AliasAs("employee_id")] public string EmployeeId { get; set; }

        [AliasAs("scope")] public string Scope { get; set; } = "api";
    }
}
