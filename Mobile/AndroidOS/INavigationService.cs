using Android.Support.V4.App;

namespace Mobile.AndroidOS
{
    /// <summary>
    /// Contract for moving between screens from a fragment.
    /// </summary>
    public interface INavigationService : Fabric.Services.INavigationService
    {
        /// <summary>
        /// Caches the fragment manager for screen navigation
        /// </summary>
        void Setup(Fragment owner);
    }
}
