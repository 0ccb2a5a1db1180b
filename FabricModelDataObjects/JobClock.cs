/*
 * Stores a job clock as a LiteDB document keyed by its serial string, with its location and issue
 * time; ToString delegates to ReportAllProperties.
 */
using System;
using Fabric.Extensions;
using LiteDB;

namespace Fabric.Model.DataObjects
{
    public class JobClock
    {
        [BsonId] public string Serial { get; set; }

        public Guid LocationId { get; set; }

        public string LocationName { get; set; }

        public DateTime Issued { get; set; }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
