/*
 * Immutable event payload carrying one dictionary key and its value; both are fixed by the public
 * constructor and exposed through read-only properties.
 */
using System;

namespace Tormera.Common.Collections
{
    public class DictionaryEventArgs<TKey, TValue>:EventArgs
    {
        private readonly TKey _key;
        private readonly TValue _value;

        public DictionaryEventArgs(TKey key, TValue value)
        {
            _key = key;
            _value = value;
        }

        public TKey Key
        {
            get { return _key; }
        }

        public TValue Value
        {
            get { return _value; }
        }
    }
}
