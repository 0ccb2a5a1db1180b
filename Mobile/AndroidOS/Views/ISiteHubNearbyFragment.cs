/*
 * Contract for giving a view a place name with its coordinates.
 */
namespace Mobile.AndroidOS.Views
{
    public interface ISiteHubNearbyFragment
    {
        void SetPlace(string placeName, double latitude, double longitude);
    }
}
