/*
 * Holds one session's device details: the serial, a clock value, the voltage, and the firmware,
 * hardware and model numbers. It also holds its list of Record events and an IsSent flag; ToString
 * delegates to ReportAllProperties.
 */
using System;
using System.Collections.Generic;
using Fabric.Extensions;

namespace Fabric.Model.DataObjects
{
    public class Session
    {
        public Guid Id { get; set; }

        public bool IsSent { get; set; }

        public DateTime Timestamp { get; set; }

        public DateTime Clock { get; set; }

        public string Serial { get; set; }

        public double Voltage { get; set; }

        public int FirmwareVersion { get; set; }

        public int HardwareVersion { get; set; }

        public int Model { get; set; }

        public IList<Record> Records { get; set; }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
