/*
 * Finds the element with the largest integer key.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Core.Utils
{
    public static class EnumerableExtensions
    {
        public static T MaxBy<T>(this IEnumerable<T> list, Func<T,int> func)
        {
            T maxObj = default(T);
            // Because the maximum starts at 0, only positive keys count: an empty list or all keys
            // at or below 0 returns default(T), and ties keep the first.
            var max = 0;
            foreach (var i in list)
            {
                var val = func(i);
                if (val > max)
                {
                    max = val;
                    maxObj = i;
                }
            }
            return maxObj;
        }    
    }
}
