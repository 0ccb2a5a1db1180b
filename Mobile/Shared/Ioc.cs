/*
 * Holds the one process-wide DryIoc container that services resolve from once Setup has stored it.
 */
using DryIoc;

namespace Mobile.Shared
{
	public static class Ioc
	{
		public static Container Container { get; private set; }
		
		public static void Setup(Container container)
		{
			Container = container;
		}
	}
}
