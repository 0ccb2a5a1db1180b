/*
 * Scans for a job clock and then moves the shared context on. OnEnter attaches adapter handlers
 * for discovery and scan timeout, starts a scan and awaits a completion source. The discovery
 * handler, the timeout handler or Cancel then settles that source. A matching device is stored on
 * the context and leads to ConnectingState. A timeout or a cancel falls back to DisconnectedState
 * and throws to the caller.
 */
using System.Threading.Tasks;
using System;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.BluetoothLE.Core.EventArgs;
using Fabric.Extensions;
using System.Diagnostics;

namespace Fabric.JobClock.Connecting
{
  /// <summary>
  /// Scans up to 60 seconds for the first device whose name matches the job clock pattern.
  /// </summary>
  internal class DiscoveringState : InternalState
  {
    /// <summary>
    /// OnEnter awaits this source, while the two adapter handlers and Cancel complete it.
    /// </summary>
    private TaskCompletionSource<bool> _stateCompleted;

    public DiscoveringState(Context context) : base(context) {}

    public override async Task OnEnter()
    {
      _stateCompleted = new TaskCompletionSource<bool>();

      // Attached before the scan starts, so a device reported as soon as scanning begins still
      // reaches the handler.
      _context.BluetoothLE.Adapter.DeviceDiscovered += AdapterDeviceDiscovered;
      _context.BluetoothLE.Adapter.ScanTimeoutElapsed += AdapterScanTimeoutElapsed;

      try
      {
        _context.Adapter.ScanTimeout = 60000;
        _context.Adapter.ScanMode = ScanMode.LowLatency;

        Trace.Message("Scan started");

        await _context.Adapter.StartScanningForDevicesAsync();

        var stopwatch = Stopwatch.StartNew();
        // True when a device was found, false on scan timeout; canceled when Cancel is called.
        var result = await _stateCompleted.Task;
        Trace.Message($"Time: {(stopwatch.ElapsedMilliseconds / 1000d):F1} sec.");

        if (result)
        {
          // Waits 2 seconds after stopping the scan before connecting.
          await Task.Delay(2000);
          // The transition runs inside this OnEnter, so the caller's await covers discovery,
          // connection and service setup.
          await _context.TransitionTo(new ConnectingState(_context));
        }
        else
        {
          // Caught just below, which moves the context to DisconnectedState and rethrows this
          // exception as is.
          throw new DiscoveryFailedException();
        }
      }
      catch (Exception exception)
      {
        await _context.TransitionTo(new DisconnectedState(_context));

        // A canceled wait is reported as ConnectCancelledException; other failures are rethrown
        // unchanged.
        if (exception is TaskCanceledException)
          throw new ConnectCancelledException(exception);

        throw;
      }
      finally
      {
        // Detached on every path, so events from later scans never reach this finished state.
        _context.BluetoothLE.Adapter.DeviceDiscovered -= AdapterDeviceDiscovered;
        _context.BluetoothLE.Adapter.ScanTimeoutElapsed -= AdapterScanTimeoutElapsed;
      }
    }

    public override Task OnExit()
    {
      return Task.FromResult(0);
    }

    public override async Task Cancel()
    {
      Trace.Message("Discovery cancelled");

      await _context.BluetoothLE.Adapter.StopScanningForDevicesAsync();
      // The scan is stopped before the wait is cancelled, and OnEnter reports that cancellation as
      // ConnectCancelledException.
      _stateCompleted.TrySetCanceled();
    }

    public override Task Connect()
    {
      throw new InvalidStateException("Connect", nameof(DiscoveringState));
    }

    public override Task<Commanding.ICommandResponse> Invoke(Commanding.Command command)
    {
      throw new InvalidStateException("Invoke", nameof(DiscoveringState));
    }

    public override Task Disconnect()
    {
      throw new InvalidStateException("Disconnect", nameof(DiscoveringState));
    }

    private void AdapterDeviceDiscovered(object sender, DeviceEventArgs e)
    {
      Trace.Message($"Discovered: '{e.Device}' ({e.Device.Rssi} db)");

      // The IsCompleted check ignores any further matching devices once the first one, a timeout
      // or a cancel has settled the wait.
      if (DeviceNameLooksLikeJobClock(e.Device.Name) && !_stateCompleted.Task.IsCompleted)
      {
        _context.BluetoothLE.Adapter.StopScanningForDevicesAsync().Forget();
        // The device is set before completing the wait, so ConnectingState finds it on the
        // context.
        _context.Device = e.Device;
        _stateCompleted.SetResult(true);

      }
    }

    private void AdapterScanTimeoutElapsed(object sender, EventArgs e)
    {
      Trace.Message("No JobClocks found");
      _stateCompleted.SetResult(false);
    }

    /// <summary>
    /// Matches names of exactly 8 characters starting with '5' or '6'; null names never match.
    /// </summary>
    private bool DeviceNameLooksLikeJobClock(string name)
    {
      return name != null && name.Length == 8 && (name[0] == '5' || name[0] == '6');
    }
  }
}
