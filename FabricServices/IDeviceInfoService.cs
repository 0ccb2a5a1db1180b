/*
 * Exposes read-only device details: app version, platform, name, battery level, operating system
 * version and screen resolution as a Size.
 */
using System;
using System.Drawing;

namespace Fabric.Services
{
    public interface IDeviceInfoService
    {
        Version AppVersion { get; }

        DevicePlatform Platform { get; }

        string Name { get; }

        float BatteryLevel { get; }

        string OperatingSystemVersion { get; }

        Size ScreenResolution { get; }
    }
}
