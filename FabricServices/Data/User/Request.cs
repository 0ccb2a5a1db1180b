/*
 * Carries a date, version and device id, with App fixed to "Mobile".
 */
using System;

namespace Fabric.Services.Data.User
{
    internal struct Request
    {
        public DateTime Date { get; set; }

        public string Version { get; set; }

        public string App { get => "Mobile"; }

        public string DeviceId { get; set; }
    }
}
