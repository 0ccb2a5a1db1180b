using System.Collections.Generic;

namespace Fabric.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value under key as TValue; a new TValue is stored there first when the key is
        /// absent or holds another type.
        /// </summary>
        public static TValue GetOrAddValue<TValue, TKey, TBase>(this IDictionary<TKey, TBase> dictionary, TKey key)
            where TValue : TBase, new()
        {
            if (dictionary.TryGetValue(key, out var value) && value is TValue found)
            {
                return found;
            }
            var added = new TValue();
            dictionary[key] = added;
            return added;
        }

        /// <summary>
        /// The value under key as TValue, or null when the key is absent or holds another type.
        /// </summary>
        public static TValue GetValue<TValue, TKey, TBase>(this IDictionary<TKey, TBase> dictionary, TKey key)
            where TValue : class, TBase
        {
            return dictionary.TryGetValue(key, out var value) ? value as TValue : null;
        }
    }
}
