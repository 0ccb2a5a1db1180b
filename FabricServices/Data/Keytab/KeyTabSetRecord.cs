/*
 * Database row for a KeytabSet, keyed by the EmployeeId of the wrapped Value.
 */
using System;
using Fabric.Extensions;
using SQLite;

namespace Fabric.Services.Data.Keytab
{
    public class KeyTabSetRecord : JsonRecord<Model.DataObjects.KeytabSet>
    {
        public KeyTabSetRecord()
        {
        }
        
        public KeyTabSetRecord(Model.DataObjects.KeytabSet keytabSet) : base(keytabSet)
        {
        }
        
        [PrimaryKey][NotNull] public Guid EmployeeId
        {
            // Value?. gives null when Value is null, and that nullable goes to UnNull. The empty
            // setter ignores assignments.
            get => this.UnNull(Value?.EmployeeId);
            set { }
        }
        
        public override string ToString() => this.ReportAllProperties();
    }
}
