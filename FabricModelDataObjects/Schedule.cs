/*
 * Holds one employee's shifts for a week as a document with a LiteDB ObjectId.
 */
using System;
using System.Collections.Generic;
using LiteDB;

namespace Fabric.Model.DataObjects
{
    public class Schedule
    {
        public Schedule()
        {
            // Every new Schedule gets an id as soon as it is constructed.
            Id = ObjectIdUtils.NewObjectId();
        }

        public ObjectId Id { get; set; }

        public EmployeeV2 Employee { get; set; }

        public DateTime StartOfWeek { get; set; }

        public DateTime LastUpdated { get; set; }

        public IList<Shift> Shifts { get; set; }
    }
}
