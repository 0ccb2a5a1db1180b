/*
 * Event data carrying the service status after it changes.
 */
using System;

namespace Fabric.Services
{
	public class PositionServiceStatusChangedEventArgs : EventArgs
	{
		public PositionServiceStatus Status
		{
			get;
			set;
		}
	}
}
