/*
 * Event data carrying the new position when a location changes.
 */
using System;

namespace Fabric.Services
{
	public class PositionServiceLocationChangedEventArgs : EventArgs
	{
		public Position Postion
		{
			get;
			set;
		}
	}
}
