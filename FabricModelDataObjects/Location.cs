/*
 * Describes a location by its Guid, number, name and a LocationAddress value.
 */
using System;

namespace Fabric.Model.DataObjects
{
    public class Location
    {
        public Guid Id { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public LocationAddress Address { get; set; }
    }
}
