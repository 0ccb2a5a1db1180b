/*
 * Builds a lookup from keytab serial to employee name out of the locally stored keytab sets, and
 * forwards Set and Update writes to the local provider unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.Keytab;

namespace Fabric.Services.Data.Keytab
{
    public class KeyTabService : IKeyTabService
    {
        private ILocalKeyTabProvider _localProvider { get; }

        public KeyTabService(ILocalKeyTabProvider localDataProvider)
        {
            _localProvider = localDataProvider;
        }

        public Dictionary<string, string> Get(DateTime timestamp)
        {
            var keys = _localProvider.Get();
            var result = new Dictionary<string, string>();
            // Only keytabs issued at or before the timestamp count. If two sets share a serial,
            // the set read later overwrites the name, so the result depends on provider order.
            foreach (var set in keys)
            foreach (var key in set.Keytabs.Where(x => timestamp >= x.Issued))
                result[key.Serial] = set.EmployeeName;
            return result;
        }

        public void Set(Dictionary<string, KeytabSet> keytabSets)
        {
            _localProvider.Set(keytabSets);
        }

        public void Update(Dictionary<string, KeytabSet> keytabSets)
        {
            _localProvider.Update(keytabSets);
        }
    }
}
