/*
 * Wraps a TimeCard as a SQLite row, computing the key, employee and week columns from the wrapped
 * card.
 */
using System;
using Fabric.Model;
using SQLite;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Data.TimeCard
{
    public class TimeCardRecord : JsonRecord<Model.DataObjects.TimeCard>
    {
        public TimeCardRecord(){}

        public TimeCardRecord(Model.DataObjects.TimeCard timeCard) : base(timeCard){}

        [PrimaryKey, NotNull] public string Id { get => Value?.Id?.ToString(); set{} }
        /// <summary>
        /// Reads Employee.EmployeeId, the field that ToEmployee fills, and discards writes like the
        /// other columns.
        /// </summary>
        [NotNull] public Guid EmployeeId { get => UnNull<Guid>(Value?.Employee?.EmployeeId); set{} }
        [NotNull] public DateTime StartOfWeek { get => UnNull<DateTime>(Value?.StartOfWeek); set{} }
    }
}
