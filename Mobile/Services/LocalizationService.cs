/*
 * Wraps the shared library's localization service, built from the user settings and date-time
 * services in the Ioc container, so that no call throws. On any failure the error is logged with a
 * "LOCL:" prefix and the input string is returned unchanged as the fallback.
 */
using System;
using Splat;
using Mobile.Shared;
using DryIoc;

namespace Mobile.Services
{
	public class LocalizationService
	{
		private readonly Fabric.Services.LocalizationService _localizationService;

		public LocalizationService()
		{
			// Needs Ioc.Setup to have run; failures while resolving are not caught here.
			_localizationService = new Fabric.Services.LocalizationService(
				Ioc.Container.Resolve<Fabric.Services.IUserSettings>(),
				Ioc.Container.Resolve<Fabric.Services.IDateTimeService>());
		}

		public string Localize(string s)
		{
			try
			{
				return _localizationService.Localize(s);
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "LOCL:" + e.Message);

				return s;
			}
		}

		public string Localize(string s, string value0)
		{
			try
			{
				return _localizationService.Localize(s, value0);
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "LOCL:" + e.Message);

				return s;
			}
		}

		public string Localize(string s, string value0, string value1)
		{
			try
			{
				return _localizationService.Localize(s, value0, value1);
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "LOCL:" + e.Message);

				return s;
			}
		}

		public string DurationSinceTime(string dateTime)
		{
			try
			{
				// DateTime.Parse follows the current culture; a string it cannot read goes to the
				// catch and comes back unchanged.
				return _localizationService.DurationSinceTime(DateTime.Parse(dateTime));
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "LOCL:" + e.Message);

				return dateTime;
			}
		}

		public string PreciseTimeWithDate(string dateTime)
		{
			try
			{
				return _localizationService.PreciseTimeWithDate(DateTime.Parse(dateTime));
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "LOCL:" + e.Message);

				return dateTime;
			}
		}

		public string FriendlyDate(string date)
		{
			try
			{
				return _localizationService.FriendlyDate(DateTime.Parse(date));
			}
			catch (Exception e)
			{
				LogHost.Default.Error(e, "LOCL:" + e.Message);

				return date;
			}
		}
	}
}
