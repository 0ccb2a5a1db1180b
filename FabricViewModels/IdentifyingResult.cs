using Fabric.JobClock.Connecting;
using Fabric.Services;

namespace Fabric.ViewModels
{
    /// <summary>
    /// What the Identify and Move screens show before and after the Identifying screen.
    /// </summary>
    public static class IdentifyingResult
    {
        /// <summary>
        /// Why a JobClock cannot be reached, or null when it can be looked for: Bluetooth hardware,
        /// then Bluetooth on, then the location permission.
        /// </summary>
        public static string CheckBluetooth(IConnector connector, IPermissionService permissionService, ILocalizationService localization)
        {
            if (!connector.IsAvailable)
                return localization.Localize("This device doesn't have Bluetooth");
            if (!connector.IsOn)
                return localization.Localize("Turn on Bluetooth to connect to a JobClock");
            if (!permissionService.HasPermission(Permission.Location))
                return localization.Localize("Turn on the Location permission for this app to connect to a JobClock");
            return null;
        }

        /// <summary>
        /// The JobClock's serial and location for "ok", else what went wrong; null for "cancel".
        /// </summary>
        public static string Message(Extras result, ILocalizationService localization)
        {
            switch (result.GetString("result"))
            {
                case "ok":
                    var serial = result.GetString(IdentifyingViewModel.OutputSerialKey);
                    return result.HasExtra(IdentifyingViewModel.OutputLocationNameKey)
                        ? localization.Localize("JobClock {0} is at {1}", serial, result.GetString(IdentifyingViewModel.OutputLocationNameKey))
                        : localization.Localize("JobClock {0} is not assigned to a location", serial);
                case "notFound":
                    return localization.Localize("No JobClocks found");
                case "fail":
                    return localization.Localize("There was a problem reading the JobClock");
                default:
                    return null;
            }
        }

        /// <summary>
        /// "Battery is OK", or "Battery is Low" below 2.75 V, for an "ok" result; else null.
        /// </summary>
        public static string BatteryMessage(Extras result, ILocalizationService localization)
        {
            if (result.GetString("result") != "ok")
                return null;
            var status = result.GetDouble(IdentifyingViewModel.OutputBatteryKey) < 2.75 ? localization.Localize("Low") : localization.Localize("OK");
            return localization.Localize("Battery is {0}", status);
        }
    }
}
