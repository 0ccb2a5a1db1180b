/*
 * Connects to the selected device, then moves on. On success it goes to ConnectedState. On failure
 * it goes to DisconnectedState and then throws ConnectFailedException. Success comes only from the
 * adapter's DeviceConnected event. Failure comes from three failed connect attempts or the
 * 60-second timer, whichever settles _stateCompleted first.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Fabric.Assertions;
using Fabric.BluetoothLE.Core;
using Fabric.BluetoothLE.Core.EventArgs;

namespace Fabric.JobClock.Connecting
{
  internal class ConnectingState : InternalState
  {
    private TaskCompletionSource<bool> _stateCompleted;

    public ConnectingState(Context context) : base(context) {}

    public override async Task OnEnter()
    {
      Assert.IsNotNull(_context);
      Assert.IsNotNull(_context.BluetoothLE);
      Assert.IsNotNull(_context.BluetoothLE.Adapter);
      Assert.IsNotNull(_context.Adapter);
      Assert.IsNotNull(_context.Device);
      
      _stateCompleted = new TaskCompletionSource<bool>();

      // After 60000 ms the wait ends as a failed connect even if attempts are still running.
      var adapterConnectionTimer = new CancellationTokenSource(60000);
      adapterConnectionTimer.Token.Register(() =>
      {
        // state timer reached
        _stateCompleted.TrySetResult(false);
      });

      _context.BluetoothLE.Adapter.DeviceConnected += AdapterDeviceConnected;

      var stopwatch = Stopwatch.StartNew();

      _context.BluetoothLE.RunOnLEThread(async () =>
      {
        // Up to three attempts, with 1000 ms after each failure. An attempt that returns without
        // throwing ends the loop but does not itself end the wait, which still needs
        // DeviceConnected or the timer.
        for (int retry = 0; retry < 3; retry++)
        {
          try
          {
            Trace.Message($"Connecting to: {_context.Device.Name} (attempt #{retry + 1} of 3)");
            await _context.Adapter.ConnectToDeviceAsync(_context.Device);
            return;
          }
          catch (Exception exception)
          {
            Trace.Message($"Connection failed: {_context.Device?.Name} {exception}");
            await Task.Delay(1000);
          }
        }

        _stateCompleted.TrySetResult(false);
      });

      bool connected = await _stateCompleted.Task;
      Trace.Message($"Time: {(stopwatch.ElapsedMilliseconds / 1000d):F1} sec.");

      _context.BluetoothLE.Adapter.DeviceConnected -= AdapterDeviceConnected;

      // TransitionTo awaits ConnectedState.OnEnter, so a setup failure there also propagates out
      // of this OnEnter.
      if (connected)
        await _context.TransitionTo(new ConnectedState(_context));
      else
      {
        await _context.TransitionTo(new DisconnectedState(_context));
        throw new ConnectFailedException();
      }
    }

    /// <summary>
    /// Nothing to release here, because OnEnter already detaches the DeviceConnected handler after
    /// its wait.
    /// </summary>
    public override Task OnExit()
    {
      return Task.FromResult(0);
    }

    /// <summary>
    /// Every public operation is rejected while connecting.
    /// </summary>
    public override Task Cancel()
    {
      throw new InvalidStateException("Cancel", nameof(ConnectingState));
    }

    public override Task Connect()
    {
      throw new InvalidStateException("Connect", nameof(ConnectingState));
    }

    public override Task<Commanding.ICommandResponse> Invoke(Commanding.Command command)
    {
      throw new InvalidStateException("Invoke", nameof(ConnectingState));
    }

    public override Task Disconnect()
    {
      throw new InvalidStateException("Disconnect", nameof(ConnectingState));
    }

    private void AdapterDeviceConnected(object sender, DeviceEventArgs e)
    {
      _stateCompleted.TrySetResult(true);
    }
  }
}
