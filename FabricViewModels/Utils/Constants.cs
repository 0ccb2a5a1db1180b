/*
 * Supplies fixed key strings as static read-only properties. Each property returns text identical
 * to its own name, so code that writes a value and code that reads it use the same spelling.
 */
namespace Fabric.ViewModels.Utils
{
    public class Constants
    {
        /// <summary>
        /// The keys cover a set of selected GUIDs and the parts of a location: its name, latitude
        /// and longitude, city, state, zip code and two address lines.
        /// </summary>
        public class ExtraKeys
        {
            public static string SelectedGuids
            {
                get { return "SelectedGuids"; }
            }

            public static string LocationName
            {
                get { return "LocationName"; }
            }

            public static string LocationLatitude
            {
                get { return "LocationLatitude"; }
            }

            public static string LocationLongitude
            {
                get { return "LocationLongitude"; }
            }

            public static string LocationCity
            {
                get { return "LocationCity"; }
            }

            public static string LocationState
            {
                get { return "LocationState"; }
            }

            public static string LocationZipCode
            {
                get { return "LocationZipCode"; }
            }

            public static string AddressLine2
            {
                get { return "AddressLine2"; }
            }

            public static string AddressLine1
            {
                get { return "AddressLine1"; }
            }
        }

        public Constants()
        {
        }
    }
}
