/*
 * Wraps a job clock session as a SQLite row, reading the Id, IsSent and Timestamp columns from the
 * wrapped session.
 */
using System;
using Fabric.Model;
using SQLite;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Data.Session
{ 
    public class JobClockSessionRecord : JsonRecord<Model.DataObjects.Session>
    {
        public JobClockSessionRecord(){}

        public JobClockSessionRecord(Model.DataObjects.Session session) : base(session){}

        [PrimaryKey, NotNull] public Guid Id { get => UnNull<Guid>(Value?.Id); set{} }
        /// <summary>
        /// This reads Value.IsSent, so changing the session's flag and then rewriting the record
        /// changes the stored column.
        /// </summary>
        [NotNull] public bool IsSent { get => UnNull<bool>(Value?.IsSent); set{} }
        [NotNull] public DateTime Timestamp { get => UnNull<DateTime>(Value?.Timestamp); set{} }
    }
}
