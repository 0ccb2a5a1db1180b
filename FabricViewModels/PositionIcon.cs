/*
 * Three display states for a position icon: empty, solid or disabled.
 */
namespace Fabric.ViewModels
{
    public enum PositionIcon
    {
        Empty,
        Solid,
        Disabled
    }
}
