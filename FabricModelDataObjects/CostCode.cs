/*
 * Holds a cost code's Guid, its number and its names, with separate French and Spanish name
 * properties.
 */
using System;

namespace Fabric.Model.DataObjects
{
    public class CostCode
    {
        public Guid Id { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public string NameFrench { get; set; }

        public string NameSpanish { get; set; }
    }
}
