/*
 * Switches the registered logger between Debug and Info; the cast expects Splat's ILogger service
 * to be this Logger.
 */
using Splat;

using Mobile.Logging;

namespace Mobile.Shared.Logging
{
	public static class LogHostAccess
	{
		public static void SetDebugLevel(bool debug)
		{
			var logger = (Logger)Locator.Current.GetService<ILogger>();
			logger.SetDebugLevel(debug);
		}
	}
}
