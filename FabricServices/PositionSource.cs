/*
 * Describes a named position source, whether it is enabled, and its position.
 */
namespace Fabric.Services
{
	public class PositionSource
	{
		public string Name
		{
			get;
			set;
		}

		public bool IsEnabled
		{
			get;
			set;
		}

		public Position Position
		{
			get;
			set;
		}
	}
}
