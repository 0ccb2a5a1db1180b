/*
 * Maps a JobClock to a database row keyed by Serial, with Issued and LocationId exposed as columns
 * read from the wrapped Value.
 */
using System;
using SQLite;

namespace Fabric.Services.Data.JobClock
{
    public class JobClockRecord : JsonRecord<Model.DataObjects.JobClock>
    {
        public JobClockRecord()
        {
        }
        
        public JobClockRecord(Model.DataObjects.JobClock jobClock) : base(jobClock)
        {
        }
        
        /// <summary>
        /// The setters discard what is assigned, so each column always follows Value.
        /// </summary>
        [PrimaryKey][NotNull] 
        public string Serial { get => Value.Serial; set { } }
        
        [NotNull] 
        public DateTime Issued { get => Value.Issued; set { } }
        
        [NotNull] 
        public Guid LocationId { get => Value.LocationId; set { } }
    }
}
