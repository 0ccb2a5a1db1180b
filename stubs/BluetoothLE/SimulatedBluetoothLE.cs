// Stand-in for the phone's Bluetooth LE radio (the maker's Fabric.BluetoothLE library on a
// device): it implements the Fabric.BluetoothLE contracts over simulated job clocks in range.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.BluetoothLE.Core.EventArgs;

namespace BluetoothLE.Simulated
{
    /// <summary>
    /// Acts as a radio that sees only the clocks listed in Clocks. A scan copies that list, reports
    /// each clock as discovered about 100 ms apart, then waits for ScanTimeoutOverride or the
    /// adapter's ScanTimeout and raises ScanTimeoutElapsed unless StopScanningForDevicesAsync
    /// cancels it first. Connecting fails for a clock no longer in Clocks. Disconnecting stops the
    /// clock's notifications and raises DeviceDisconnected on a pool thread.
    /// </summary>
    public class SimulatedBluetoothLE : IBluetoothLE
    {
        private readonly SimulatedAdapter _adapter;

        public SimulatedBluetoothLE()
        {
            _adapter = new SimulatedAdapter(this);
        }

        public IAdapter Adapter => _adapter;

        public bool IsAvailable { get; set; } = true;

        public bool IsOn { get; set; } = true;

        /// <summary>
        /// The job clocks in range of the radio.
        /// </summary>
        public List<SimulatedJobClock> Clocks { get; } = new List<SimulatedJobClock>();

        /// <summary>
        /// When set, a scan that finds nothing ends after this many milliseconds instead of the
        /// adapter's ScanTimeout.
        /// </summary>
        public int? ScanTimeoutOverride { get; set; }

        public SimulatedJobClock AddClock(uint deviceId)
        {
            var clock = new SimulatedJobClock(deviceId);
            lock (Clocks)
            {
                Clocks.Add(clock);
            }
            return clock;
        }

        public SimulatedJobClock FindClock(string serial)
        {
            lock (Clocks)
            {
                return Clocks.FirstOrDefault(c => string.Equals(c.Name, serial, StringComparison.OrdinalIgnoreCase));
            }
        }

        public void WarmUp()
        {
        }

        public void RunOnLEThread(Action action)
        {
            Task.Run(action);
        }
    }

    internal class SimulatedAdapter : IAdapter
    {
        private readonly SimulatedBluetoothLE _radio;
        private readonly List<IDevice> _connected = new List<IDevice>();
        private CancellationTokenSource _scan;

        public SimulatedAdapter(SimulatedBluetoothLE radio)
        {
            _radio = radio;
        }

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public event EventHandler<DeviceEventArgs> DeviceConnected;
        public event EventHandler<DeviceEventArgs> DeviceDisconnected;
        public event EventHandler<DeviceErrorEventArgs> DeviceConnectionLost;
        public event EventHandler ScanTimeoutElapsed;

        public int ScanTimeout { get; set; } = 10000;

        public ScanMode ScanMode { get; set; }

        public IReadOnlyList<IDevice> ConnectedDevices
        {
            get { lock (_connected) return _connected.ToList(); }
        }

        public Task StartScanningForDevicesAsync()
        {
            if (!_radio.IsOn) throw new InvalidOperationException("Bluetooth is off");
            var scan = new CancellationTokenSource();
            _scan = scan;
            List<SimulatedJobClock> inRange;
            lock (_radio.Clocks) inRange = _radio.Clocks.ToList();
            var timeout = _radio.ScanTimeoutOverride ?? ScanTimeout;

            // Advertisements arrive one after another while the scan runs; none after it stops.
            Task.Run(async () =>
            {
                foreach (var clock in inRange)
                {
                    await Task.Delay(100);
                    if (scan.IsCancellationRequested) return;
                    DeviceDiscovered?.Invoke(this, new DeviceEventArgs { Device = clock });
                }
                try
                {
                    await Task.Delay(timeout, scan.Token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
                scan.Cancel();
                ScanTimeoutElapsed?.Invoke(this, EventArgs.Empty);
            });
            return Task.CompletedTask;
        }

        public Task StopScanningForDevicesAsync()
        {
            _scan?.Cancel();
            return Task.CompletedTask;
        }

        public async Task ConnectToDeviceAsync(IDevice device)
        {
            await Task.Delay(50);
            var clock = (SimulatedJobClock)device;
            lock (_radio.Clocks)
            {
                if (!_radio.Clocks.Contains(clock)) throw new InvalidOperationException($"{device} is out of range");
            }
            lock (_connected) _connected.Add(device);
            DeviceConnected?.Invoke(this, new DeviceEventArgs { Device = device });
        }

        public Task DisconnectDeviceAsync(IDevice device)
        {
            lock (_connected) _connected.Remove(device);
            ((SimulatedJobClock)device).Disconnected();
            Task.Run(() => DeviceDisconnected?.Invoke(this, new DeviceEventArgs { Device = device }));
            return Task.CompletedTask;
        }
    }
}
