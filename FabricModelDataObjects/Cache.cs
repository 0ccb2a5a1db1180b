/*
 * Stores per-user key-value data as a LiteDB document keyed by UserId; ToString delegates to
 * ReportAllProperties.
 */
using System;
using System.Collections.Generic;
using Fabric.Extensions;
using LiteDB;

namespace Fabric.Model.DataObjects
{
    public class Cache
    {
        [BsonId] public Guid UserId { get; set; }

        public Dictionary<string, object> Data { get; set; }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
