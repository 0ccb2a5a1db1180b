/*
 * Maps a screen name to a new fragment instance. CreateScreen matches only the last dot-separated
 * segment of the name, so a fully qualified type name matches the fragment with the same simple
 * class name. CreateDialog matches its id exactly. Both throw ApplicationException for an unknown
 * name instead of returning null. The owner parameter is not read.
 */
using System;
using System.Linq;
using Android.Support.V4.App;
using Fabric.ViewModels;

namespace Mobile.AndroidOS.Views
{
    public static class NativeViewFactory
    {
        public static Fragment CreateScreen(string nativeFQCN, Fragment owner)
        {
            // For example, "A.B.ScheduleFragment" becomes "ScheduleFragment", and a name with no
            // dots is used whole. A null name throws here.
            var screenId = nativeFQCN.Split(".").Last();
            switch (screenId)
            {
                // The keys come from nameof, so renaming a fragment class changes the name it
                // answers to.
                case nameof(ApprovalDetailFragment):
                    return new ApprovalDetailFragment();
                case nameof(ApprovalSummaryFragment):
                    return new ApprovalSummaryFragment();
                case nameof(CloudSettingsFragment):
                    return new CloudSettingsFragment();
                case nameof(PrivacyPolicyFragment):
                    return new PrivacyPolicyFragment();
                case nameof(CollectingFragment):
                    return new CollectingFragment();
                case nameof(CollectFragment):
                    return new CollectFragment();
                case nameof(CollectionListFragment):
                    return new CollectionListFragment();
                case nameof(CollectionDetailFragment):
                    return new CollectionDetailFragment();
                case nameof(IdentifyFragment):
                    return new IdentifyFragment();
                case nameof(IdentifyingFragment):
                    return new IdentifyingFragment();
                case nameof(MoveFragment):
                    return new MoveFragment();
                case nameof(RecollectFragment):
                    return new RecollectFragment();
                case nameof(ScheduleFragment):
                    return new ScheduleFragment();
                case nameof(WelcomeFragment):
                    return new WelcomeFragment();
                case nameof(SignInFragment):
                    return new SignInFragment();
                case nameof(SiteHubNearbyFragment):
                    return new SiteHubNearbyFragment();
                case nameof(TimeCardFragment):
                    return new TimeCardFragment();
                case nameof(TimeCardGuideFragment):
                    return new TimeCardGuideFragment();
                case nameof(TimeClockFragment):
                    return new TimeClockFragment();
                case nameof(ShiftDetailsFragment):
                    return new ShiftDetailsFragment();
                case nameof(ApprovalSignatureFragment):
                    return new ApprovalSignatureFragment();
            }

            // Every new screen needs a case above, or navigating to it throws here.
            throw new ApplicationException("No screen for " + nativeFQCN);
        }

        public static DialogFragment CreateDialog(string id)
        {
            // Unlike CreateScreen, the id isn't split, so a qualified name won't match.
            switch(id)
            {
                case nameof(PrivacyPolicyFragment):
                    return new PrivacyPolicyFragment();
            }

            throw new ApplicationException("Unknown dialog id " + id);
        }

    }
}
