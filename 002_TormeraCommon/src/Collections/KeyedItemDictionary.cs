/*
 * Dictionary whose key for each value comes from a mapping delegate given at construction. Adding
 * a sequence adds one value at a time, so a duplicate key throws partway and leaves earlier values
 * added.
 */
using System;
using System.Collections.Generic;

namespace Tormera.Common.Collections
{
    public class KeyedItemDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        private readonly Func<TValue, TKey> _valueToKeyMapping;

        public KeyedItemDictionary(Func<TValue, TKey> valueToKeyMapping)
        {
            _valueToKeyMapping = valueToKeyMapping;
        }

        public void Add(TValue value)
        {
            Add(_valueToKeyMapping(value), value);
        }

        public void Add(IEnumerable<TValue> values)
        {
            foreach (TValue value in values)
            {
                Add(value);
            }
        }
    }
}
