/*
 * Defines the event types a clock records, and a Record that pairs one type with its timestamp and
 * keytab serial.
 */
using System;

namespace Fabric.Model.DataObjects
{
    using Fabric.Extensions;

    public enum RecordType
    {
        /// <summary>
        /// The explicit numbers fix each type's integer value; Unknown is zero, so it is the
        /// default Type for a new Record.
        /// </summary>
        Unknown = 0,
        Keytab = 1,
        BluetoothStarted = 2,
        DstBackward = 3,
        DstForward = 4,
        PreviousTime = 5,
        NewTime = 6,
        BluetoothStopped = 7,
        ClockReset = 8
    };

    public class Record
    {
        public DateTime Timestamp { get; set; }

        public string KeytabSerial { get; set; }

        public RecordType Type { get; set; }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
