/*
 * Returns the params array as is, so a passed array isn't copied.
 */
namespace Fabric.Core.Utils
{
    public static class Arr
    {
        public static T[] Array<T>(params T[] arr)
        {
            return arr;
        }
    }
}
