/*
 * Lists the permission kinds known here; Location is the only member.
 */
namespace Fabric.Services
{
    public enum Permission
    {
        Location,
    }
}
