/*
 * Lists the states a position lookup can report, from an accurate fix to no position at all.
 */
namespace Fabric.Services
{
    public enum PositionServiceStatus
    {
        Accurate,
        Inaccurate,
        DeviceOff,
        Unauthorized,
        NoPosition
    }
}
