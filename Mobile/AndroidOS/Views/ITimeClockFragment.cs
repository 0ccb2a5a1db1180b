/*
 * Contract for updating a time clock view with the user's clock-in state, sync status, and
 * employee, location and cost code counts.
 */
using Java.Util;

namespace Mobile.AndroidOS.Views
{
    public interface ITimeClockFragment
    {
        void SetClockedInState(bool isClockedIn, Date touchDate, string locationDescription, string costCodeDescription);

        void SetSyncState(bool isSyncNeeded, Date lastSyncDate);

        void SetClockedInStateForOthers(int employeeCount, int locationCount, int costCodeCount);
    }
}
