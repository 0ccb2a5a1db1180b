using System;

namespace Fabric.Model.DataObjects
{
    /// <summary>
    /// One scheduled shift, with the location and cost code it is scheduled at.
    /// </summary>
    public class Shift
    {
        public Guid Id { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public CostCode CostCode { get; set; }

        public Location Location { get; set; }
    }
}
