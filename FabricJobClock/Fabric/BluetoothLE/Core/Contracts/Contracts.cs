using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.EventArgs;

namespace Fabric.BluetoothLE.Core.Contracts
{
    /// <summary>
    /// The phone's Bluetooth LE radio.
    /// </summary>
    public interface IBluetoothLE
    {
        IAdapter Adapter { get; }

        bool IsAvailable { get; }

        bool IsOn { get; }

        /// <summary>
        /// Readies the radio ahead of a scan, so the first connect is not slowed by start-up.
        /// </summary>
        void WarmUp();

        /// <summary>
        /// Runs the action on the thread that talks to the radio.
        /// </summary>
        void RunOnLEThread(Action action);
    }

    public enum ScanMode
    {
        LowLatency
    }

    public interface IAdapter
    {
        event EventHandler<DeviceEventArgs> DeviceDiscovered;

        event EventHandler<DeviceEventArgs> DeviceConnected;

        event EventHandler<DeviceEventArgs> DeviceDisconnected;

        event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;

        event EventHandler ScanTimeoutElapsed;

        /// <summary>
        /// Milliseconds a scan runs before ScanTimeoutElapsed is raised.
        /// </summary>
        int ScanTimeout { get; set; }

        ScanMode ScanMode { get; set; }

        IReadOnlyList<IDevice> ConnectedDevices { get; }

        Task StartScanningForDevicesAsync();

        Task StopScanningForDevicesAsync();

        /// <summary>
        /// Completes when the request is made; DeviceConnected reports the link.
        /// </summary>
        Task ConnectToDeviceAsync(IDevice device);

        /// <summary>
        /// Completes when the request is made; DeviceDisconnected reports the end of the link.
        /// </summary>
        Task DisconnectDeviceAsync(IDevice device);
    }

    public interface IDevice
    {
        string Name { get; }

        int Rssi { get; }

        /// <summary>
        /// True for a classic (serial) link, which is read and written directly instead of through
        /// characteristics.
        /// </summary>
        bool IsClassic { get; }

        void ClassicWrite(byte[] bytes);

        /// <summary>
        /// Blocks until count bytes have arrived.
        /// </summary>
        byte[] ClassicRead(int count);

        /// <summary>
        /// Null when the device has no such service.
        /// </summary>
        Task<IService> GetServiceAsync(Guid id);
    }

    public interface IService
    {
        /// <summary>
        /// Null when the service has no such characteristic.
        /// </summary>
        Task<ICharacteristic> GetCharacteristicAsync(Guid id);
    }

    public interface ICharacteristic
    {
        /// <summary>
        /// Raised for each notification, with Value holding its bytes.
        /// </summary>
        event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        byte[] Value { get; }

        Task StartUpdatesAsync();

        Task StopUpdatesAsync();

        Task<bool> WriteAsync(byte[] data);

        Task<byte[]> ReadAsync();
    }
}
