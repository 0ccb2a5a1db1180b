/*
 * Describes a service that shows directions to an address given as text.
 */
namespace Fabric.Services.Interfaces
{
    public interface IDirectionsService
    {
        void GetDirectionsTo(string address);
    }
}
