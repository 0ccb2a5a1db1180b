/*
 * Hide and show transitions, each split into start, in-progress and end states.
 */
namespace Fabric.ViewModels
{
    public enum ClockedInDetailState
    {
        StartHiding,
        Hiding,
        Hidden,
        StartShowing,
        Showing,
        Shown
    }
}
