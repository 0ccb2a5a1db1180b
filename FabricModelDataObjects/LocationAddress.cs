/*
 * A postal address with an optional position. Latitude and longitude are nullable, so an address
 * can be held without coordinates.
 */
namespace Fabric.Model.DataObjects
{
    public class LocationAddress
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }
    }
}
