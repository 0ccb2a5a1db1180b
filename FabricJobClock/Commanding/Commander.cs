/*
 * Runs one command at a time over either a classic link or BLE characteristics. Start must come
 * before Execute; on BLE it subscribes to the update characteristic's notifications. Execute
 * stores the command and a completion source in fields shared with the notification handler, Write
 * and Cancel. It then awaits that source and clears both fields afterwards. On classic links a
 * thread-pool worker writes the bytes and reads the reply. On BLE the bytes are written in chunks,
 * and replies arrive through UpdateCharacteristicValueUpdated.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.BluetoothLE.Core.EventArgs;

namespace Fabric.JobClock.Commanding
{
  internal class Commander
  {
    private ICharacteristic _updateCharacteristic;
    private ICharacteristic _writeCharacteristic;
    /// <summary>
    /// Whichever path finishes first settles it: a complete reply, a failed write or Cancel. The
    /// Try calls make any later attempt do nothing.
    /// </summary>
    private TaskCompletionSource<bool> _completionSource;
    private Command _command;
    private IBluetoothLE _bluetooth;
    private int _executionCount;
    private bool _isStarted;
    private IDevice _device;

    public Commander(IDevice device)
    {
      _device = device;
    }

    public async Task Start(
        IBluetoothLE bluetooth,
        ICharacteristic update,
        ICharacteristic write)
    {
      _bluetooth = bluetooth;

      if (!_device.IsClassic)
      {
        _updateCharacteristic = update;
        _writeCharacteristic = write;

        _updateCharacteristic.ValueUpdated += UpdateCharacteristicValueUpdated;
        await _updateCharacteristic.StartUpdatesAsync();
      }

      _isStarted = true;
    }

    public async Task Stop(bool isConnected)
    {
      // Calling Stop before Start does nothing. StopUpdatesAsync is only called when the caller
      // reports the device as still connected, but the handler is always detached.
      if (!_isStarted) return;

      if (!_device.IsClassic)
      {
        _updateCharacteristic.ValueUpdated -= UpdateCharacteristicValueUpdated;
        if (isConnected)
          await _updateCharacteristic.StopUpdatesAsync();
      }
    }

    /// <summary>
    /// Fails the pending Execute with ConnectionLostException; when no command is running the
    /// source is null and nothing happens.
    /// </summary>
    public void Cancel()
    {
      Trace.Message("Cancelling");
      _completionSource?.TrySetException(new ConnectionLostException());
    }

    public async Task<ICommandResponse> Execute(Command command)
    {
      await Task.Delay(50);

      // Only one command may run at a time; _command is cleared in the finally below, so a second
      // Execute while one is pending throws.
      if (_command != null)
        throw new Exception("Command already running");

      Trace.Message($"ExecuteBegin: {command.Request}");
      _executionCount++;
      if ((_executionCount % 100) == 0) Trace.Message($"Lifetime commands executed: {_executionCount}");

      _command = command;

      // Commands that must send more bytes during the exchange get Write, whose BLE failures
      // settle this same completion source.
      if (_command is ICommandWithWriter commandWithWriter)
        commandWithWriter.SetWriter(Write);

      _completionSource = new TaskCompletionSource<bool>();

      var commandBytes = command.CommandBytes;

      if (_device.IsClassic)
      {
        ThreadPool.QueueUserWorkItem((state) =>
        {
          try
          {
            _device.ClassicWrite(command.CommandBytes);

            // One byte is read first, then ResponseByteCount single-byte reads per loop pass, each
            // fed to Receive; IsComplete is checked only after a full pass.
            command.Receive(_device.ClassicRead(1));

            while (!command.IsComplete)
            {
              for (int j = 0; j < command.ResponseByteCount; j++)
              {
                command.Receive(_device.ClassicRead(1));
              }
            }

            _completionSource?.TrySetResult(true);
          }
          catch (Exception exception)
          {
            _completionSource?.TrySetException(exception);
          }
        });
      }
      else
      {
        // HACK: BLE request size limited to 20 bytes
        _bluetooth.RunOnLEThread(async () =>
        {
          try
          {
            int i = 0;
            while (i < commandBytes.Length)
            {
              // Example: 45 bytes go out as writes of 20, 20 and 5; a false result from WriteAsync
              // fails the command.
              int length = commandBytes.Length - i < 20 ? commandBytes.Length - i : 20;
              var result = await _writeCharacteristic.WriteAsync(commandBytes.Skip(i).Take(length).ToArray());
              if (!result) throw new CharacteristicWriteException($"Error writing {length}");
              i += length;
            }
          }
          catch (Exception exception)
          {
            _completionSource?.TrySetException(exception);
          }
        });
      }

      try
      {
        // On BLE, success is signalled by the notification handler, not by the write loop, which
        // only reports failures.
        await _completionSource.Task;
        Trace.Message($"ExecuteEnd: {command.Response}");
        return command.Response;
      }
      finally
      {
        // Cleared on success and on failure alike, so the next Execute is not rejected as already
        // running.
        _command = null;
        _completionSource = null;
      }
    }

    /// <summary>
    /// Lets a command send extra bytes mid-exchange; on BLE a failed write fails the command.
    /// </summary>
    private void Write(byte[] bytes)
    {
      if (_device.IsClassic)
      {
        _device.ClassicWrite(bytes);
      }
      else
      {
        _bluetooth.RunOnLEThread(async () =>
        {
          try
          {
            if (!await _writeCharacteristic.WriteAsync(bytes)) throw new CharacteristicWriteException($"Error writing {bytes.Length}");
          }
          catch (Exception exception)
          {
            _completionSource?.TrySetException(exception);
          }
        });
      }
    }

    private void UpdateCharacteristicValueUpdated(object sender, CharacteristicUpdatedEventArgs args)
    {
      try
      {
        // If a notification arrives while no command is running, both fields are null. The
        // NullReferenceException is caught here, and nothing is completed.
        _command.Receive(args.Characteristic.Value);
        if (_command.IsComplete) _completionSource?.TrySetResult(true);
      }
      catch (Exception exception)
      {
        _completionSource?.TrySetException(exception);
      }
    }
  }
}
