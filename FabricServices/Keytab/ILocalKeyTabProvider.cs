/*
 * Stores KeytabSet records locally: bulk writes take a string-keyed map, while Get and Add work on
 * individual sets.
 */
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Keytab
{
    public interface ILocalKeyTabProvider
    {
        void Set(Dictionary<string, KeytabSet> keytabSets);
        void Update(Dictionary<string, KeytabSet> keytabSets);
        IList<KeytabSet> Get();
        void Add(KeytabSet keytabSet);
    }
}
