/*
 * Public façade over the connection state machine. It owns a Context that starts in
 * DisconnectedState and forwards each call to the current state object, so whether a call is
 * allowed depends on that state. StateChanged subscribes straight to the context's event.
 */
using System;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock.Commanding;

namespace Fabric.JobClock.Connecting
{
  public class Connector : IConnector
  {
    private readonly Context _context;

    public State State => _context.CurrentState;
    public bool IsAvailable => _context.BluetoothLE.IsAvailable;
    public bool IsOn => _context.BluetoothLE.IsOn;
    /// <summary>
    /// Tests the state object's type directly rather than going through the mapping in
    /// Context.CurrentState.
    /// </summary>
    public bool IsConnected => _context.InternalState is ConnectedState;

    public event EventHandler<StateChangedEventArgs> StateChanged
    {
      add => _context.InternalStateChanged += value;
      remove => _context.InternalStateChanged -= value;
    }

    public Connector(IBluetoothLE bluetoothLE)
    {
      _context = new Context(bluetoothLE);
    }


    public async Task Cancel()
    {
      await _context.InternalState.Cancel();
    }

    public void WarmUp()
    {
      _context.BluetoothLE.WarmUp();
    }

    public async Task Connect()
    {
      await _context.InternalState.Connect();
    }

    public async Task<ICommandResponse> Invoke(Command command)
    {
      return await _context.InternalState.Invoke(command);
    }

    public async Task Disconnect()
    {
      await _context.InternalState.Disconnect();
    }
  }
}
