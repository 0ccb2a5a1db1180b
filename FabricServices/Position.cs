/*
 * A plain settable record of one location fix, with its coordinates, altitude, time, accuracy
 * figure and provider name; nothing here checks or converts the values.
 */
using System;

namespace Fabric.Services
{
	public class Position
	{
        public double Latitude
        {
            get;
            set;
        }

        public double Longitude
        {
            get;
            set;
        }

        public DateTime TimeStamp
        {
            get;
            set;
        }

        public double Altitude
        {
            get;
            set;
        }

        public double Accuracy
        {
            get;
            set;
        }

        public string ProviderName
        {
            get;
            set;
        }
    }
}
