/*
 * Disconnects the current device and always ends in DisconnectedState. OnEnter asks the adapter to
 * disconnect and waits for its DeviceDisconnected event. An error from either step is traced
 * rather than thrown. The finally block then detaches the handler and makes the transition, so
 * callers see no failure from the disconnect itself.
 */
using System;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.EventArgs;

namespace Fabric.JobClock.Connecting
{
  internal class DisconnectingState : InternalState
  {
    private TaskCompletionSource<bool> _stateCompleted;

    public DisconnectingState(Context context) : base(context) {}

    public override async Task OnEnter()
    {
      _stateCompleted = new TaskCompletionSource<bool>();
      _context.BluetoothLE.Adapter.DeviceDisconnected += AdapterDeviceDisconnected;

      try
      {
        await _context.Adapter.DisconnectDeviceAsync(_context.Device);
        await _stateCompleted.Task;
      }
      catch (Exception exception)
      {
        Trace.Message(exception.Message);
      }
      finally
      {
        _context.BluetoothLE.Adapter.DeviceDisconnected -= AdapterDeviceDisconnected;
        // Inside finally, so the move to DisconnectedState also happens when the disconnect call
        // or the wait throws; the handler is detached first.
        await _context.TransitionTo(new DisconnectedState(_context));
      }
    }
    public override Task OnExit()
    {
      return Task.FromResult(0);
    }
    /// <summary>
    /// Every public operation is rejected while disconnecting.
    /// </summary>
    public override Task Cancel()
    {
      throw new InvalidStateException("Cancel", nameof(DisconnectingState));
    }

    public override Task Connect()
    {
      throw new InvalidStateException("Connect", nameof(DisconnectingState));
    }

    public override Task<Commanding.ICommandResponse> Invoke(Commanding.Command command)
    {
      throw new InvalidStateException("Invoke", nameof(DisconnectingState));
    }

    public override Task Disconnect()
    {
      throw new InvalidStateException("Disconnect", nameof(DisconnectingState));
    }

    private void AdapterDeviceDisconnected(object sender, DeviceEventArgs e)
    {
      Trace.Message($"Disconnected from {e.Device}");
      _stateCompleted.SetResult(true);
    }
  }
}
