/*
 * Groups the keytabs issued to one employee into a LiteDB document keyed by EmployeeId. Each
 * Keytab has no id of its own and holds only a serial and an issue time.
 */
using System;
using System.Collections.Generic;
using Fabric.Extensions;
using LiteDB;

namespace Fabric.Model.DataObjects
{
    public class KeytabSet
    {
        [BsonId] public Guid EmployeeId { get; set; }

        public string EmployeeName { get; set; }

        public List<Keytab> Keytabs { get; set; }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }

    public class Keytab
    {
        public string Serial { get; set; }

        public DateTime Issued { get; set; }
    }
}
