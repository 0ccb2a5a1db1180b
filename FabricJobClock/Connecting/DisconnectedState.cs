/*
 * The initial and resting state. Entering it clears the context's device, and Connect is the only
 * operation allowed. Connect checks that Bluetooth LE is supported and switched on, throwing
 * ConnectFailedException otherwise, and then moves to DiscoveringState.
 */
using System;
using System.Threading.Tasks;
using Fabric.JobClock.Commanding;

namespace Fabric.JobClock.Connecting
{
  internal class DisconnectedState : InternalState
  {
    public DisconnectedState(Context context) : base(context) {}

    public override async Task OnEnter()
    {
      // Every path back here forgets the selected device.
      _context.Device = null;

      await Task.FromResult(0);
    }

    public override async Task OnExit()
    {
      await Task.FromResult(0);
    }

    public override Task Cancel()
    {
      throw new InvalidStateException("Cancel", nameof(DisconnectedState));
    }

    public override async Task Connect()
    {
      // The support check comes first, so an unsupported adapter reports that message even when it
      // would also count as off.
      if (!_context.BluetoothLE.IsAvailable)
        throw new ConnectFailedException("Bluetooth LE is not supported on this device");

      if (!_context.BluetoothLE.IsOn)
        throw new ConnectFailedException("Bluetooth is turned off");

      await _context.TransitionTo(
          new DiscoveringState(_context));
    }

    public override Task<ICommandResponse> Invoke(Command command)
    {
      throw new InvalidStateException("Invoke", nameof(DisconnectedState));
    }

    public override Task Disconnect()
    {
      throw new InvalidStateException("Disconnect", nameof(DisconnectedState));
    }
  }
}
