/*
 * Lists the two device platforms, iOS and Android.
 */
namespace Fabric.Services
{
	public enum DevicePlatform
	{
		iOS,
		Android
	}
}
