// Stand-in for a job clock in range of the phone: it keeps its own state (clock, configurations,
// custom blocks, daylight-saving setting, download size, touch records) and answers
// the job clock protocol over the Nordic UART service, as the device does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Channels;
using System.Threading.Tasks;
using Fabric.BluetoothLE.Core.Contracts;
using Fabric.BluetoothLE.Core.EventArgs;
using Fabric.JobClock;

namespace BluetoothLE.Simulated
{
    /// <summary>
    /// Answers byte requests written to one characteristic of its service. Receive buffers the
    /// incoming bytes, sizes each request by its first byte and drops first bytes it does not know.
    /// It passes each complete request to Handle, which reads or changes the clock's state under
    /// one lock. Every reply starts with an acknowledge byte and is queued in chunks of at most 20
    /// bytes on an unbounded channel. A loop started by the constructor drains that channel into
    /// notifications, and a chunk is dropped while updates are off. Record downloads run on their
    /// own task, end with an 11-byte terminator and, when a download size is set, wait after each
    /// batch until a 0x0E byte arrives. Reset, run at construction and on request 0x0B, restores
    /// the starting state. The clock's time is the machine time plus an offset that request 0x01
    /// sets.
    /// </summary>
    public class SimulatedJobClock : IDevice
    {
        private const byte Ack = 0x08;
        private static readonly Guid ServiceId = Guid.Parse("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly Guid WriteId = Guid.Parse("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly Guid NotifyId = Guid.Parse("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly Guid BaudId = Guid.Parse("6e400004-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        private readonly object _lock = new object();
        private readonly List<byte> _input = new List<byte>();
        private readonly Channel<byte[]> _outbox = Channel.CreateUnbounded<byte[]>();
        private readonly SimulatedCharacteristic _notify;
        private readonly SimulatedService _service;
        private TaskCompletionSource<bool> _moreRequested;

        private readonly List<TouchRecord> _records = new List<TouchRecord>();
        private TimeSpan _clockOffset;
        private bool _clockReset;
        private ulong _securityCode;
        private byte _stutterTimeout;
        private byte _lowBatteryThreshold;
        private byte _indicationFlags;
        private byte[] _configuration2;
        private Dictionary<byte, byte[]> _customBlocks;
        private byte[] _daylightSavings;
        private int _downloadSize;
        private int _lifetimeTouches;

        public SimulatedJobClock(uint deviceId)
        {
            DeviceId = deviceId;
            _notify = new SimulatedCharacteristic(null);
            var baud = new SimulatedCharacteristic(data => true);
            var write = new SimulatedCharacteristic(Receive);
            _service = new SimulatedService(new Dictionary<Guid, ICharacteristic>
            {
                { WriteId, write }, { NotifyId, _notify }, { BaudId, baud }
            });
            Reset();
            Task.Run(SendNotifications);
        }

        public uint DeviceId { get; }

        /// <summary>
        /// The clock advertises its device id as 8 hex digits.
        /// </summary>
        public string Name => DeviceId.ToString("X8");

        public int Rssi => -60;

        public bool IsClassic => false;

        /// <summary>
        /// Battery reading as the clock reports it: 255 is 3.3 V.
        /// </summary>
        public byte VoltageLevel { get; set; } = 240;

        public DateTime Now => DateTime.Now + _clockOffset;

        /// <summary>
        /// A person touches a keytab to the clock at the given clock time.
        /// </summary>
        public void AddTouch(string keytabSerial, DateTime time)
        {
            AddRecord(ToPosix(time), Convert.ToByte(keytabSerial.Substring(0, 2), 16),
                KeytabUtils.ConvertSerialNumberToButtonId(keytabSerial));
        }

        public void ClassicWrite(byte[] bytes) => throw new NotSupportedException("The job clock has no classic link");

        public byte[] ClassicRead(int count) => throw new NotSupportedException("The job clock has no classic link");

        public Task<IService> GetServiceAsync(Guid id) => Task.FromResult<IService>(id == ServiceId ? _service : null);

        public override string ToString() => Name;

        internal void Disconnected() => _notify.StopUpdatesAsync();

        private static uint ToPosix(DateTime time) => (uint)(time - Epoch).TotalSeconds;

        private void Reset()
        {
            lock (_lock)
            {
                _records.Clear();
                _clockReset = true;
                _securityCode = 0;
                _stutterTimeout = 2;
                _lowBatteryThreshold = 188;
                _indicationFlags = 0x07;
                _configuration2 = new byte[31];
                _configuration2[0] = 1;
                _configuration2[1] = 1;
                _configuration2[2] = 5;
                for (int i = 11; i < 18; i++) _configuration2[i] = 0xFF;
                Array.Copy(BitConverter.GetBytes((short)900), 0, _configuration2, 24, 2);
                Array.Copy(new[] { (byte)'5', (byte)'8', (byte)'1', (byte)'1' }, 0, _configuration2, 26, 4);
                _configuration2[30] = 60;
                _customBlocks = new Dictionary<byte, byte[]>();
                _daylightSavings = Enumerable.Repeat((byte)0xFF, 12).ToArray();
                _downloadSize = 0;
                _lifetimeTouches = 0;
            }
        }

        private void AddRecord(uint time, byte family, byte[] id)
        {
            lock (_lock)
            {
                _records.Add(new TouchRecord { Time = time, Family = family, Id = id.Take(6).ToArray() });
                _lifetimeTouches++;
            }
        }

        /// <summary>
        /// Requests arrive in writes of up to 20 bytes; each is handled once all its bytes are in.
        /// </summary>
        private bool Receive(byte[] data)
        {
            lock (_input)
            {
                _input.AddRange(data);
                while (_input.Count > 0)
                {
                    if (_input[0] == 0x0E)
                    {
                        // "Send more" during a download; between commands it is ignored.
                        _input.RemoveAt(0);
                        System.Threading.Interlocked.Exchange(ref _moreRequested, null)?.TrySetResult(true);
                        continue;
                    }
                    var length = RequestLength(_input);
                    if (length == 0 || _input.Count < length) break;
                    var request = _input.Take(length).ToArray();
                    _input.RemoveRange(0, length);
                    Handle(request);
                }
            }
            return true;
        }

        private static int RequestLength(List<byte> input)
        {
            switch (input[0])
            {
                case 0x03: case 0x04: case 0x05: case 0x0A: case 0x0B: case 0x0C: case 0x10: return 1;
                case 0x11: case 0x14: return 2;
                case 0x0D: return 3;
                case 0x01: return 5;
                case 0x00: case 0x06: return 9;
                case 0x02: case 0x12: return 12;
                case 0x0F: return 13;
                case 0x09: return 32;
                case 0x13: return 64;
                case 0x15: return input.Count < 2 ? 0 : 2 + 4 * input[1];
                default:
                    input.RemoveAt(0);
                    return 0;
            }
        }

        private void Handle(byte[] request)
        {
            lock (_lock)
            {
                switch (request[0])
                {
                    case 0x00:
                        var response = new byte[8];
                        if (BitConverter.ToUInt64(request, 1) == _securityCode) response[0] |= 0x01;
                        if (_clockReset) response[0] |= 0x08;
                        Array.Copy(BitConverter.GetBytes(ToPosix(Now)), 0, response, 1, 4);
                        response[5] = VoltageLevel;
                        var uncollected = Math.Min(_records.Count(r => !r.Collected), ushort.MaxValue);
                        Array.Copy(BitConverter.GetBytes((ushort)uncollected), 0, response, 6, 2);
                        Respond(response);
                        break;
                    case 0x01:
                        _clockOffset = Epoch.AddSeconds(BitConverter.ToUInt32(request, 1)) - DateTime.Now;
                        _clockReset = false;
                        Respond();
                        break;
                    case 0x02:
                        _securityCode = BitConverter.ToUInt64(request, 1);
                        _stutterTimeout = request[9];
                        _lowBatteryThreshold = request[10];
                        _indicationFlags = request[11];
                        Respond();
                        break;
                    case 0x03:
                        var configuration = new byte[10];
                        Array.Copy(BitConverter.GetBytes(DeviceId), configuration, 4);
                        configuration[4] = _stutterTimeout;
                        configuration[5] = _lowBatteryThreshold;
                        configuration[6] = _indicationFlags;
                        configuration[7] = 0x19;
                        configuration[8] = 2;
                        configuration[9] = 3;
                        Respond(configuration);
                        break;
                    case 0x04:
                        SendRecords(_records.Where(r => !r.Collected).ToList());
                        break;
                    case 0x05:
                        _records.ForEach(r => r.Collected = true);
                        Respond();
                        break;
                    case 0x06:
                        var start = BitConverter.ToUInt32(request, 1);
                        var stop = BitConverter.ToUInt32(request, 5);
                        SendRecords(_records.Where(r => r.Time >= start && r.Time <= stop).ToList());
                        break;
                    case 0x09:
                        Array.Copy(request, 1, _configuration2, 0, 31);
                        Respond();
                        break;
                    case 0x0A:
                        var configuration2 = new byte[39];
                        Array.Copy(_configuration2, 0, configuration2, 0, 19);
                        Array.Copy(_configuration2, 19, configuration2, 23, 5);
                        Array.Copy(BitConverter.GetBytes(_lifetimeTouches), 0, configuration2, 28, 4);
                        Array.Copy(_configuration2, 24, configuration2, 32, 7);
                        Respond(configuration2);
                        break;
                    case 0x0B:
                        Reset();
                        Respond();
                        break;
                    case 0x0D:
                        _downloadSize = BitConverter.ToUInt16(request, 1);
                        Respond();
                        break;
                    case 0x0F:
                        Array.Copy(request, 1, _daylightSavings, 0, 12);
                        Respond();
                        break;
                    case 0x10:
                        Respond(_daylightSavings.ToArray());
                        break;
                    case 0x11:
                        Respond();
                        break;
                    case 0x12:
                        AddRecord(BitConverter.ToUInt32(request, 1), request[5], request.Skip(6).ToArray());
                        Respond();
                        break;
                    case 0x13:
                        _customBlocks[request[1]] = request.Skip(2).ToArray();
                        Respond();
                        break;
                    case 0x14:
                        Respond(_customBlocks.TryGetValue(request[1], out var block) ? block.ToArray() : new byte[62]);
                        break;
                    default:
                        // Bootloader (0x0C) and tones (0x15) have nothing to show here.
                        Respond();
                        break;
                }
            }
        }

        private void Respond(byte[] data = null)
        {
            Send(new[] { Ack });
            if (data != null) Send(data);
        }

        private void Send(byte[] data)
        {
            for (int i = 0; i < data.Length; i += 20)
            {
                _outbox.Writer.TryWrite(data.Skip(i).Take(20).ToArray());
            }
        }

        /// <summary>
        /// Sends the records, then the terminator record (family 0). With a download size set it
        /// pauses after every that many records until the phone writes 0x0E.
        /// </summary>
        private void SendRecords(List<TouchRecord> records)
        {
            var downloadSize = _downloadSize;
            Task.Run(async () =>
            {
                Send(new[] { Ack });
                for (int i = 0; i < records.Count; i++)
                {
                    var bytes = new byte[11];
                    Array.Copy(BitConverter.GetBytes(records[i].Time), bytes, 4);
                    bytes[4] = records[i].Family;
                    Array.Copy(records[i].Id, 0, bytes, 5, records[i].Id.Length);
                    TaskCompletionSource<bool> more = null;
                    if (downloadSize > 0 && (i + 1) % downloadSize == 0)
                    {
                        more = new TaskCompletionSource<bool>();
                        _moreRequested = more;
                    }
                    Send(bytes);
                    if (more != null) await more.Task;
                }
                Send(new byte[11]);
            });
        }

        private async Task SendNotifications()
        {
            await foreach (var chunk in _outbox.Reader.ReadAllAsync())
            {
                _notify.Notify(chunk);
            }
        }

        private class TouchRecord
        {
            public uint Time;
            public byte Family;
            public byte[] Id;
            public bool Collected;
        }
    }

    internal class SimulatedService : IService
    {
        private readonly Dictionary<Guid, ICharacteristic> _characteristics;

        public SimulatedService(Dictionary<Guid, ICharacteristic> characteristics)
        {
            _characteristics = characteristics;
        }

        public Task<ICharacteristic> GetCharacteristicAsync(Guid id)
        {
            _characteristics.TryGetValue(id, out var characteristic);
            return Task.FromResult(characteristic);
        }
    }

    internal class SimulatedCharacteristic : ICharacteristic
    {
        private readonly Func<byte[], bool> _onWrite;
        private bool _notifying;

        /// <summary>
        /// A characteristic without a write handler only notifies.
        /// </summary>
        public SimulatedCharacteristic(Func<byte[], bool> onWrite)
        {
            _onWrite = onWrite;
        }

        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        public byte[] Value { get; private set; } = new byte[0];

        public Task StartUpdatesAsync()
        {
            _notifying = true;
            return Task.CompletedTask;
        }

        public Task StopUpdatesAsync()
        {
            _notifying = false;
            return Task.CompletedTask;
        }

        public Task<bool> WriteAsync(byte[] data)
        {
            if (_onWrite == null) return Task.FromResult(false);
            Value = data;
            return Task.FromResult(_onWrite(data));
        }

        public Task<byte[]> ReadAsync() => Task.FromResult(Value);

        internal void Notify(byte[] chunk)
        {
            if (!_notifying) return;
            Value = chunk;
            ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs { Characteristic = this });
        }
    }
}
