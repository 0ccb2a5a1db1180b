/*
 * Downloads touch records from the clock. Either request type, 0x04 for uncollected records or
 * 0x06 with a time window, makes the clock stream 11-byte records after its acknowledge byte.
 * Command.Receive hands each record to ProcessPacket, which appends it to one GetDataResponse
 * until a record with family code 0 ends the download. When a request lowers DownloadSize, the
 * command writes 0x0E through the writer passed to SetWriter after every DownloadSize records so
 * the clock sends more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class GetDataCommand : Command, ICommandWithWriter
    {
        /// <summary>
        /// Set by SetWriter, and it must be in place before a pause point is reached, since
        /// ProcessPacket calls it directly.
        /// </summary>
        private Action<byte[]> _writer;

        public GetDataCommand(ICommandRequest request)
        {
            this.Request = request;
        }

        public GetDataCommand()
            : this(GetUncollectedDataRequest.Default) { }

        public override int ResponseByteCount { get { return 11; } }

        public override bool HasAck { get { return true; } }

        public override void ProcessPacket(byte[] bytes)
        {
            // Created on the first packet and reused, so records from every packet collect in one
            // list.
            if (Response == null)
                Response = new GetDataResponse();

            // Add records unless invalid
            var record = Record.FromBytes(bytes);
            // A zero family code is the end marker: it is not stored, and it stops further packets
            // from being processed.
            if (record.FamilyCode != 0x00)
                (Response as GetDataResponse).Records.Add(record);
            else
                IsComplete = true;

            // Check pause points then write out 0x0E (send more records)
            if (!IsComplete)
            {
                var r = Request as GetUncollectedDataRequest;
                // Example with DownloadSize 50: 0x0E is written after records 50, 100 and so on. A
                // DownloadSize of 0 makes the modulo throw.
                if (r != null &&
                    (Response as GetDataResponse).Records.Count > 0 &&
                    (Response as GetDataResponse).Records.Count % r.DownloadSize == 0)
                    this._writer(new byte[] { 0x0E });
            }

            if (!IsComplete)
            {

                // Only one of the two casts succeeds for a given request, so 0x0E is written at
                // most once per packet.
                var r = Request as GetSpecificDataRequest;
                if (r != null &&
                    (Response as GetDataResponse).Records.Count > 0 &&
                    (Response as GetDataResponse).Records.Count % r.DownloadSize == 0)
                    this._writer(new byte[] { 0x0E });
            }

        }

        public void SetWriter(Action<byte[]> writer)
        {
            _writer = writer;
        }
    }

    public class GetUncollectedDataRequest : ICommandRequest
    {

        public int DownloadSize { get; set; }

        public GetUncollectedDataRequest()
        {
            // With Int32.MaxValue the record count never reaches a multiple in practice, so no
            // 0x0E is written unless DownloadSize is lowered.
            DownloadSize = Int32.MaxValue;
        }

        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            return new byte[1] { 0x04 };
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static GetUncollectedDataRequest Default { get { return new GetUncollectedDataRequest(); } }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class GetSpecificDataRequest : ICommandRequest
    {
        public int DownloadSize { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime StopDateTime { get; set; }

        public GetSpecificDataRequest()
        {
            DownloadSize = Int32.MaxValue;
        }

        /// <summary>
        /// Returns a byte array representing the request
        /// </summary>
        /// <returns>A byte array representing the request</returns>
        public byte[] ToBytes()
        {
            // Nine bytes: 0x06, then the start and stop times as four bytes each, taken from the
            // first four bytes BitConverter produces for ToPOSIX.
            var result = new byte[9];
            result[0] = 0x06;

            Array.Copy(
                BitConverter.GetBytes(StartDateTime.ToPOSIX()),
                0,
                result,
                1,
                4);

            Array.Copy(
                BitConverter.GetBytes(StopDateTime.ToPOSIX()),
                0,
                result,
                5,
                4);

            return result;
        }

        /// <summary>
        /// Returns a default request
        /// </summary>
        public static GetSpecificDataRequest Default
        {
            get
            {
                // Covers the seven days up to the current local time, read each time Default is
                // called.
                return new GetSpecificDataRequest
                {
                    StartDateTime = DateTime.Now.Subtract(new TimeSpan(7, 0, 0, 0)),
                    StopDateTime = DateTime.Now
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class GetDataResponse : ICommandResponse
    {
        public List<Record> Records { get; set; }

        public GetDataResponse() { Records = new List<Record>(); }

        public static GetDataResponse Default { get { return new GetDataResponse(); } }

        public bool IsDefault
        {
            get
            {
                // Default has no records, so this is true only for an empty download.
                return Records.Count() == Default.Records.Count();
            }
        }

        public override string ToString()
        {
            return String.Format("{0}:{1}Records : {2}", "GetUncollectedDataRequest", Environment.NewLine, Records.Count);
        }
    }

    public class Record
    {
        public DateTime Timestamp { get; set; }

        public int FamilyCode { get; set; }

        public byte[] ButtonId { get; set; }

        public static Record FromBytes(byte[] bytes)
        {
            // Layout of each 11-byte record: bytes 0–3 time stamp, byte 4 family code, bytes 5–10
            // the six-byte ID.
            return new Record
            {
                Timestamp = Posix.FromPOSIX(bytes, 0),
                FamilyCode = bytes[4],
                ButtonId = bytes.Skip(5).Take(6).ToArray()
            };
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
