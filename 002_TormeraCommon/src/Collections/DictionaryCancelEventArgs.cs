using System.ComponentModel;

namespace Tormera.Common.Collections
{
    /// <summary>
    /// Dictionary cancel event argument.
    /// </summary>
    public class DictionaryCancelEventArgs<TKey, TValue> : CancelEventArgs
    {
        /// <summary>
        /// Internal, so only this assembly creates these. Handlers read Key and Value and may set
        /// the inherited Cancel flag.
        /// </summary>
        internal DictionaryCancelEventArgs(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }
        
        /// <summary>
        /// Gets the key of the item on which the event is operating.
        /// </summary>
        public TKey Key { get; private set; }

        /// <summary>
        /// Gets the value of the item on which the event is operating.
        /// </summary>
        public TValue Value { get; private set; }
    }
}
