/*
 * Holds the keys under which user settings are stored: environment and service URLs, company and
 * employee data, per-language approval messages, identity server and defaults.
 */
namespace Fabric.Services
{
    public static class UserSettingsKeys
    {
        public const string EnvironmentIdKey = "environmentId";
        public const string EnvironmentNameKey = "environmentName";

        /// <summary>
        /// Each service URL has a plain key and a CustomUrlKey partner; constant names and stored
        /// strings do not always match, so read existing settings by the string value.
        /// </summary>
        public const string CloudServiceUrlKey = "cloudServiceUrl";
        public const string ConnectApiUrlKey = "connectApiUrl";
        public const string AwsEnvironment = "awsEnvironment";
        public const string CloudServiceCustomUrlKey = "cloudServiceCustomUrl";
        public const string ConnectApiCustomUrlKey = "connectApiCustomUrl";
        public const string CloudServiceCompanyId = "cloudServiceCompanyGuid";

        public const string DotModeKey = "localizationDotMode";

        public const string InstallId = "installId";

        /// <summary>
        /// Stored under "employeeGuid" despite the constant's name; renaming the constant keeps
        /// saved values, but changing the string changes the key they are read from.
        /// </summary>
        public const string SignedInEmployeeId = "employeeGuid";
        public const string ApprovalSignature = "approvalSignature";

        /// <summary>
        /// One approval message per language, with the suffix En, Es or Fr on both the constant and
        /// its value.
        /// </summary>
        public const string ApprovalMessageEn = "approvalMessageEn";
        public const string ApprovalMessageEs = "approvalMessageEs";
        public const string ApprovalMessageFr = "approvalMessageFr";

        public const string EmployeeLanguage = "employeeLanguage";
        public const string EmployeePermissions = "employeePermissions";
        public const string EmployeeName = "employeeName";

        public const string EmployeeData = "employeeData";

        public const string IdentityServerIdKey = "identityServerId";
        public const string IdentityServerNameKey = "identityServerName";
        public const string IdentityServerUrlKey = "identityServerUrl";
        public const string IdentityServerCustomUrlKey = "identityServerCustomUrl";

        public const string DefaultJobSiteName = "defaultJobsiteName";
        /// <summary>
        /// Its value is "defaultCostCodeName" although the constant name ends in Active.
        /// </summary>
        public const string DefaultCostCodeActive = "defaultCostCodeName";

    }
}
