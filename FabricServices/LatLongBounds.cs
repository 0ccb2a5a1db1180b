/*
 * Holds a latitude/longitude box as two corner coordinates: south-west built from the minimums and
 * north-east built from the maximums.
 */
namespace Fabric.Services
{
	public class LatLongBounds
	{
		public Coordinate SouthWestPoint
        {
            get;
            set;
		}

        public Coordinate NorthEastPoint
        {
            get;
            set;
        }

		// Minimum Longitude, Maximum Longitude, Minimum Latitude, Maximum Latitude.
        public LatLongBounds(double minLong, double maxLong, double minLat, double maxLat)
		{
			// Arguments arrive longitude first, but each corner is built with latitude before
			// longitude.
			SouthWestPoint = new Coordinate(minLat, minLong);
			NorthEastPoint = new Coordinate(maxLat, maxLong);
		}

		public LatLongBounds(Coordinate southWestPoint, Coordinate northEastPoint)
		{
			SouthWestPoint = southWestPoint;
			NorthEastPoint = northEastPoint;
		}
	}
}
