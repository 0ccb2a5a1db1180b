/*
 * Answers whether a given permission is held.
 */
namespace Fabric.Services
{
    public interface IPermissionService
    {
        bool HasPermission(Permission permission);
    }
}
