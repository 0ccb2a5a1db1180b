/*
 * Forwards the privacy-policy prompt decision for two version strings to
 * PrivacyPolicyFragment.ShouldPrompt.
 */
namespace Mobile.AndroidOS.Views
{
    public static class PrivacyPolicy
    {
        public static bool ShouldPrompt(string currentVersion, string remoteAcceptedVersion)
        {
            return PrivacyPolicyFragment.ShouldPrompt(currentVersion, remoteAcceptedVersion);
        }
    }
}
