/*
 * Locks an activity to portrait on long screens or screens below the large size class; otherwise
 * the sensor chooses orientation.
 */
using Android.App;
using Android.Content.PM;
using Android.Util;
using Android.Content.Res;

namespace Mobile.AndroidOS.Utils
{
	public static class ActivityExtensions
	{
		public static void SetActivityOrientation(this Activity activity )
		{
			Configuration configuration = activity.Resources.Configuration;

			// Size classes compare as numbers, so small, normal and undefined screens all count as
			// small.
			bool isSmall =  ( (int) configuration.ScreenLayout & (int) ScreenLayout.SizeMask ) < (int) ScreenLayout.SizeLarge;
			bool isLong  = ( (int) configuration.ScreenLayout & (int) ScreenLayout.LongMask ) == (int) ScreenLayout.LongYes;

			if (isLong || isSmall)
			{
				activity.RequestedOrientation = ScreenOrientation.Portrait;
			}
			else
			{
				activity.RequestedOrientation = ScreenOrientation.Sensor;
			}
		}
	}
}
