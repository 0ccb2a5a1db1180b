/*
 * Payloads for the Bluetooth adapter and characteristic events. The error payload extends the
 * device payload, so it still names the device that was lost.
 */
using Fabric.BluetoothLE.Core.Contracts;

namespace Fabric.BluetoothLE.Core.EventArgs
{
    public class DeviceEventArgs : System.EventArgs
    {
        public IDevice Device { get; set; }
    }

    public class DeviceErrorEventArgs : DeviceEventArgs
    {
        public string ErrorMessage { get; set; }
    }

    public class CharacteristicUpdatedEventArgs : System.EventArgs
    {
        public ICharacteristic Characteristic { get; set; }
    }
}
