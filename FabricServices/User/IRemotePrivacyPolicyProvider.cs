/*
 * Records acceptance of the privacy policy version given as a string.
 */
using System.Threading.Tasks;

namespace Fabric.Services.User
{
    public interface IRemotePrivacyPolicyProvider
    {
        Task AcceptPrivacyPolicy(string version);
    }
}
