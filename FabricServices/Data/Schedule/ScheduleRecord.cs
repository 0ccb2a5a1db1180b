/*
 * Wraps a Schedule as a SQLite row whose key and lookup columns are computed from the wrapped
 * value.
 */
using System;
using Fabric.Model;
using SQLite;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Data.Schedule 
{
    public class ScheduleRecord : JsonRecord<Model.DataObjects.Schedule>
    {
        public ScheduleRecord(){}

        public ScheduleRecord(Model.DataObjects.Schedule schedule) : base(schedule){}

        /// <summary>
        /// The setters discard writes, so each column always reflects Value; Id is null when Value
        /// or its Id is null.
        /// </summary>
        [PrimaryKey, NotNull] public string Id { get => Value?.Id?.ToString(); set{} }
        [NotNull] public Guid EmployeeId { get => UnNull<Guid>(Value?.Employee?.Id); set{} }
        [NotNull] public DateTime StartOfWeek { get => UnNull<DateTime>(Value?.StartOfWeek); set{} }
    }
}
