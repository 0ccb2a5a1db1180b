/*
 * Active once the link is up. OnEnter prepares the Commander, and Invoke then forwards commands to
 * it. For BLE, setup on the LE thread looks up the service, sets the baud rate and fetches the
 * notify and write characteristics. Between each await it checks _isExited, so setup stops once
 * OnExit has run. A failure or a connection loss during setup moves to DisconnectedState and
 * raises ConnectFailedException. A loss after setup moves to DisconnectedState and cancels the
 * running command.
 */
using System;
using System.Threading.Tasks;
using Fabric.Assertions;
using Fabric.BluetoothLE.Core;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.BluetoothLE.Core.EventArgs;
using Fabric.Extensions;
using Fabric.JobClock.Commanding;

namespace Fabric.JobClock.Connecting
{
  internal class ConnectedState : InternalState
  {
    private readonly Commander _commander;
    private bool _isExited;
    /// <summary>
    /// Non-null only while OnEnter is waiting for setup; AdapterDeviceConnectionLost uses this to
    /// tell a loss during setup from one afterwards.
    /// </summary>
    private TaskCompletionSource<bool> _stateCompleted;

    public ConnectedState(Context context) : base(context)
    {
      _commander = new Commander(_context.Device);
    }

    public override async Task OnEnter()
    {
      Assert.IsNotNull(_context);
      Assert.IsNotNull(_context.BluetoothLE);
      Assert.IsNotNull(_context.Device);

      Trace.Message(nameof(ConnectedState) + ":" + nameof(OnEnter));

      // The local copy lets the LE-thread callback settle this setup's source even after the
      // finally block nulls the field.
      var stateCompleted = _stateCompleted = new TaskCompletionSource<bool>();
      _context.BluetoothLE.Adapter.DeviceConnectionLost += AdapterDeviceConnectionLost;

      try
      {
        _context.BluetoothLE.RunOnLEThread(async () =>
        {
          Trace.Message(nameof(ConnectedState) + ":" + "Setup");

          try
          {
            if (_context.Device.IsClassic)
            {
              await _commander.Start(_context.BluetoothLE, null, null);
            }
            else
            {
              if (_isExited) return;
              var service = await _context.Device.GetServiceAsync(Guid.Parse("6e400001-b5a3-f393-e0a9-e50e24dcca9e"));
              if (_isExited) return;
              await SetBaudRate(service);
              if (_isExited) return;
              var updateCharacteristic = await service.GetCharacteristicAsync(Guid.Parse("6e400003-b5a3-f393-e0a9-e50e24dcca9e"));
              if (_isExited) return;
              var writeCharacteristic = await service.GetCharacteristicAsync(Guid.Parse("6e400002-b5a3-f393-e0a9-e50e24dcca9e"));
              if (_isExited) return;
              await _commander.Start(_context.BluetoothLE, updateCharacteristic, writeCharacteristic);
            }

            stateCompleted.TrySetResult(true);
          }
          catch (Exception exception)
          {

            stateCompleted.TrySetException(exception);
          }
        });

        await _stateCompleted.Task;
      }
      catch (Exception exception)
      {
        // TransitionTo runs this state's OnExit, which sets _isExited, so a setup callback that is
        // still running returns at its next check.
        await _context.TransitionTo(new DisconnectedState(_context));
        throw new ConnectFailedException(exception);
      }
      finally
      {
        _stateCompleted = null;
      }
    }

    public override async Task OnExit()
    {
      Assert.IsNotNull(_context.BluetoothLE.Adapter);
      Assert.IsNotNull(_context.Adapter);

      Trace.Message(nameof(ConnectedState) + ":" + nameof(OnExit));

      _isExited = true;
      _context.BluetoothLE.Adapter.DeviceConnectionLost -= AdapterDeviceConnectionLost;

      try
      {
        // True is passed only while the adapter still lists a connected device.
        await _commander.Stop(_context.Adapter.ConnectedDevices.Count > 0);
      }
      catch (Exception exception)
      {
        Trace.Message(exception.Message, exception);
      }
    }

    /// <summary>
    /// Cancel and Connect are rejected once connected; Disconnect is the way out.
    /// </summary>
    public override Task Cancel()
    {
      throw new InvalidStateException("Cancel", nameof(ConnectedState));
    }

    public override Task Connect()
    {
      throw new InvalidStateException("Connect", nameof(ConnectedState));
    }

    public override async Task<ICommandResponse> Invoke(Command command)
    {
      try
      {
        return await _commander.Execute(command);
      }
      catch (Exception exception)
      {
        // Every failure, including the ConnectionLostException raised by Cancel, reaches callers
        // wrapped in InvokeFailedException.
        throw new InvokeFailedException(exception);
      }
    }

    public override async Task Disconnect()
    {
      await _context.TransitionTo(new DisconnectingState(_context));
    }

    private void AdapterDeviceConnectionLost(object sender, DeviceErrorEventArgs e)
    {
      Trace.Message($"Connection lost to {e.Device} ({e.ErrorMessage})");

      if (_stateCompleted != null)
      {
        _stateCompleted.TrySetException(new ConnectionLostException());
      }
      else
      {
        // The transition task is not awaited, so the handler returns at once; Cancel then fails
        // any pending Execute.
        _context.TransitionTo(new DisconnectedState(_context)).Forget();
        _commander.Cancel();
      }
    }

    private static async Task SetBaudRate(IService service)
    {
      var characteristic = await service.GetCharacteristicAsync(Guid.Parse("6e400004-b5a3-f393-e0a9-e50e24dcca9e"));

      // Writes a fixed four-byte setting and reads the characteristic back; the value read is only
      // traced, interpreted as an Int32 from offset 0.
      await characteristic.WriteAsync(new byte[] { 0, 0x96, 0, 0 });
      var bytes = await characteristic.ReadAsync();

      Trace.Message($"baud rate: {BitConverter.ToInt32(bytes, 0)}");
    }
  }
}
