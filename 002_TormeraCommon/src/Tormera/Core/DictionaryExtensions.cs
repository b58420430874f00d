using System.Collections.Generic;

namespace Tormera.Core
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored for the key, or defaultValue when there is none. With addIfMissing the
        /// default is stored under the key as well.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            TValue defaultValue = default(TValue), bool addIfMissing = false)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            if (addIfMissing)
            {
                dictionary.Add(key, defaultValue);
            }

            return defaultValue;
        }
    }
}
