/*
 * Tells whether the device has network connectivity.
 */
namespace Fabric.Services
{
    public interface IConnectivityService
    {
        bool HasConnectivity { get; }
    }
}
