/*
 * An immutable latitude and longitude pair, set once by the constructor.
 */
namespace Fabric.Services
{
    public class Coordinate
    {
        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}
