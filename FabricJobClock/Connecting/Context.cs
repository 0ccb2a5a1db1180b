/*
 * Holds what the states share: Bluetooth LE access, the selected device and the current state. It
 * also performs transitions. TransitionTo awaits the old state's OnExit, swaps in the new state,
 * raises InternalStateChanged, then awaits the new state's OnEnter. Because OnEnter may call
 * TransitionTo itself, a single call can run through a chain of states before it returns.
 */
using System;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.JobClock.Commanding;

namespace Fabric.JobClock.Connecting
{
  internal class Context
  {
    private readonly IBluetoothLE _bluetoothLE;
    private InternalState _state;

    public IBluetoothLE BluetoothLE => _bluetoothLE;
    public IAdapter Adapter => _bluetoothLE.Adapter;
    public InternalState InternalState => _state;
    /// <summary>
    /// DisconnectedState.OnEnter sets this back to null.
    /// </summary>
    public IDevice Device { get; set; }

    public State CurrentState
    {
      get
      {
        switch (_state)
        {
          case DisconnectedState _: return State.Disconnected;
          case DiscoveringState _: return State.Discovering;
          case ConnectingState _: return State.Connecting;
          case ConnectedState _: return State.Connected;
          case DisconnectingState _: return State.Disconnecting;
          // A state type missing from this list makes this getter throw, and with it
          // OnInternalStateChanged during a transition.
          default: throw new Exception("Invalid state");
        }
      }
    }

    public Context(IBluetoothLE bluetoothLE)
    {
      _bluetoothLE = bluetoothLE;
      _state = new DisconnectedState(this);
    }

    public async Task TransitionTo(InternalState state)
    {
      await _state.OnExit();
      _state = state;
      OnInternalStateChanged();
      await _state.OnEnter();
    }

    public event EventHandler<StateChangedEventArgs> InternalStateChanged;
    public void OnInternalStateChanged()
    {
      InternalStateChanged?.Invoke(this, new StateChangedEventArgs { State = CurrentState });
    }
  }
}
