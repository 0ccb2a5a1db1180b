/*
 * Captures app and device facts once, in the constructor, from the package manager, build info,
 * battery manager and default display. Every property has a private setter assigned only there, so
 * the values are a snapshot that never refreshes. ToString lists them through a reporting
 * extension.
 */
using System;
using System.Drawing;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Fabric.Extensions;
using Fabric.Services;

namespace Mobile.AndroidOS.Services
{
    public class DeviceInfoService : IDeviceInfoService
    {
        public Version AppVersion { get; private set; }
        public DevicePlatform Platform { get; private set; }
        public string Name { get; private set; }
        public float BatteryLevel { get; private set; }
        public string OperatingSystemVersion { get; private set; }
        public System.Drawing.Size ScreenResolution { get; private set; }

        public DeviceInfoService()
        {
            var p = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0);
            // Version.Parse needs two to four numeric parts, so a version name like 1.2.3 parses,
            // but 1 or 1.2-beta throws and construction fails.
            AppVersion = Version.Parse(p.VersionName);
            Platform = DevicePlatform.Android;
            Name = Android.OS.Build.Device;
            var bmgr = (BatteryManager)Application.Context.GetSystemService(Context.BatteryService);
            // Capacity is the charge as an integer percentage, so a full battery gives 100 rather
            // than 1.0; a missing battery manager gives 0.
            BatteryLevel = bmgr != null ? bmgr.GetIntProperty((int)BatteryProperty.Capacity) : 0;
            OperatingSystemVersion = Android.OS.Build.VERSION.Release;

            // GetSystemService returns a Java object, so JavaCast is used to reach the window
            // manager interface.
            IWindowManager windowManager = Application.Context.ApplicationContext.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            var metrics = new DisplayMetrics();
            windowManager.DefaultDisplay.GetMetrics(metrics);

            ScreenResolution = new System.Drawing.Size(metrics.WidthPixels, metrics.HeightPixels);
        }

        public override string ToString() => this.ReportAllProperties();
    }
}
