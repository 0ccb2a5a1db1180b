/*
 * Maps a Screen value to a new fragment for that screen, creating a fresh object on each call.
 * Only the listed screens are handled. DataCache yields null, and any other value throws
 * ArgumentException naming the screen, so callers must be ready for both.
 */
using System;
using Android.App;
using Android.Support.V4.App;
using Fabric.Services;
using ReactiveUI.AndroidSupport;


namespace Mobile.AndroidOS.Utils
{
	public static class ScreenExtensions
	{
		public static ReactiveFragment CreateFragment(this Screen screen)
		{
			switch (screen)
			{
                // Each fragment is built with its parameterless constructor; no arguments are set
                // here.
                case Screen.ApprovalSummary:    return new Views.ApprovalSummaryFragment();
                case Screen.ApprovalSignature:  return new Views.ApprovalSignatureFragment();
                case Screen.ApprovalDetail:     return new Views.ApprovalDetailFragment();
                case Screen.CloudSettings:      return new Views.CloudSettingsFragment();
				case Screen.Collect:            return new Views.CollectFragment();
				case Screen.Collecting:         return new Views.CollectingFragment();
				case Screen.CollectionDetail:   return new Views.CollectionDetailFragment();
				case Screen.CollectionList:     return new Views.CollectionListFragment();
                // Callers must check for null before using this result.
                case Screen.DataCache:          return null;
				case Screen.Example:            return new Views.ExampleFragment();
				case Screen.ExampleList:        return new Views.ExampleListFragment();
				case Screen.Identify:           return new Views.IdentifyFragment();
				case Screen.Identifying:        return new Views.IdentifyingFragment();
				case Screen.Move:               return new Views.MoveFragment();
                case Screen.Recollect:          return new Views.RecollectFragment();
                case Screen.Schedule:           return new Views.ScheduleFragment();
                case Screen.SignIn:             return new Views.SignInFragment();
				case Screen.SiteHubNearby:      return new Views.SiteHubNearbyFragment();
                case Screen.TimeCard:           return new Views.TimeCardFragment();
                case Screen.TimeClock:          return new Views.TimeClockFragment();
				case Screen.Welcome:            return new Views.WelcomeFragment();
				case Screen.ShiftDetails:       return new Views.ShiftDetailsFragment();
				// Several screens that NavigationService presents natively, such as Help or
				// ClockIn, are not in this map and end up here.
				default: throw new ArgumentException(string.Format("Unrecognized screen:{0}", screen));
			}
		}
	}
}
