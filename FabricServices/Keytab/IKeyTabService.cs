/*
 * Returns a string-to-string keytab map for a timestamp and writes string-keyed keytab sets
 * through Set or Update.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Keytab
{
    public interface IKeyTabService
    {
        Dictionary<string, string> Get(DateTime timestamp);
        void Set(Dictionary<string, KeytabSet> keytabSets);
        void Update(Dictionary<string, KeytabSet> keytabSets);
    }
}
