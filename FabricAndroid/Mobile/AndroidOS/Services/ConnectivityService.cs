/*
 * Reports whether the device has a usable network. HasConnectivity delegates to the
 * capability-based IsConnected check, while the NetworkInfo-based LegacyIsConnected is a separate
 * public method that the property does not call.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Net;
using Fabric.Services;

namespace Mobile.AndroidOS.Services
{
    public class ConnectivityService : IConnectivityService
    {
        public bool HasConnectivity => IsConnected();

        public bool LegacyIsConnected()
        {
            var manager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);

            IEnumerable<NetworkInfo> networkInfos = manager.GetAllNetworkInfo();
            // A network counts only when it is both available and connected; null entries in the
            // array are skipped.
            return networkInfos.Any(i => i != null && i.IsAvailable && i?.IsConnected == true);
        }

        public bool IsConnected()
        {
            var manager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);

            IEnumerable<Network> networkInfos = manager.GetAllNetworks();

            // A network counts only if its capabilities are non-null and include Internet; a null
            // capability result compares as not true and is skipped.
            return networkInfos.Any(n => manager.GetNetworkCapabilities(n)?.HasCapability(NetCapability.Internet) == true);
        }
    }
}
