using System;
using System.Collections.Generic;

namespace Tormera.Common.Collections
{
    /// <summary>
    /// <see cref="IDictionaryWithNotification{TKey,TValue}"/> is <see cref="IDictionary{TKey,TValue}"/> specialization that raises events when changed.
    /// </summary>
    public interface IDictionaryWithNotification<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// The event raised when an item is about to be added to the dictionary. The event handler can cancel
        /// the action.
        /// </summary>
        event EventHandler<DictionaryCancelEventArgs<TKey, TValue>> BeforeAdd;
        /// <summary>
        /// The event raised when an item is added to the dictionary.
        /// </summary>
        event EventHandler<DictionaryEventArgs<TKey, TValue>> Added;

        /// <summary>
        /// The event raised when an item is about to be removed from the dictionary. The event handler can cancel the
        /// action.
        /// </summary>
        event EventHandler<DictionaryCancelEventArgs<TKey, TValue>> BeforeRemove;
        /// <summary>
        /// The event raised when an item is removed from the dictionary.
        /// </summary>
        event EventHandler<DictionaryEventArgs<TKey, TValue>> Removed;
        
        /// <summary>
        /// The event raised when the dictionary changes in any way.
        /// </summary>
        /// <seealso cref="PropagateChangeNotificationFromContents"/>
        event EventHandler<DictionaryEventArgs<TKey, TValue>> Changed;
        
        /// <summary>
        /// Gets or sets whether events for changes in items already added to this
        /// dictionary should be propagated as Change events for this dictionary.
        /// </summary>
        bool PropagateChangeNotificationFromContents { get; set; }

        /// <summary>
        /// Stores the value without raising BeforeAdd, Added or Changed. No handler can cancel it.
        /// </summary>
        void SetWithoutNotification(TKey key, TValue value);
    }
    
}
