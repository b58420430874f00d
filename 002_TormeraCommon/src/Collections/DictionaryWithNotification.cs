/*
 * Wraps a plain Dictionary so that adds, removals and indexer sets raise events, and BeforeAdd and
 * BeforeRemove handlers can cancel through their args. Values that implement IRaisesChanged are
 * subscribed to. A change they report is raised again as this dictionary's Changed, together with
 * the key the value is stored under. PropagateChangeNotificationFromContents turns that
 * subscription on or off for every stored value at once. SetWithoutNotification stores a value
 * without raising any event but still keeps subscriptions in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tormera.Common.Collections
{
    public class DictionaryWithNotification<TKey, TValue> : IDictionaryWithNotification<TKey, TValue> where TValue : class
    {
        /// <summary>
        /// The backing store. Reads, counts and enumeration go straight to it and raise no events.
        /// </summary>
        private readonly IDictionary<TKey, TValue> _dictionary;

        /// <summary>
        /// Starts true, so stored values are observed from the start. ObserveChangesIn checks it on
        /// every subscribe.
        /// </summary>
        private bool _propagateChangeNotificationFromContents = true;
        public event EventHandler<DictionaryCancelEventArgs<TKey, TValue>> BeforeAdd;
        public event EventHandler<DictionaryEventArgs<TKey, TValue>> Added;
        public event EventHandler<DictionaryCancelEventArgs<TKey, TValue>> BeforeRemove;
        public event EventHandler<DictionaryEventArgs<TKey, TValue>> Removed;
        public event EventHandler<DictionaryEventArgs<TKey, TValue>> Changed;

        public bool PropagateChangeNotificationFromContents
        {
            get
            {
                return _propagateChangeNotificationFromContents;
            }
            // The values are walked only when the flag actually changes, so setting the same value
            // twice does not subscribe a value twice.
            set
            {
                if (_propagateChangeNotificationFromContents != value)
                {
                    _propagateChangeNotificationFromContents = value;
                    if (_propagateChangeNotificationFromContents)
                    {
                        foreach (TValue item in Values)
                        {
                            ObserveChangesIn(item);
                        }
                    }
                    else
                    {
                        foreach (TValue item in Values)
                        {
                            StopObservingChangesIn(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts or replaces without raising any event. The old value is unsubscribed and the new
        /// one subscribed only while propagation is on.
        /// </summary>
        public void SetWithoutNotification(TKey key, TValue value)
        {
            if (_dictionary.TryGetValue(key, out TValue valueBeingReplaced)) 
            {
                if (_propagateChangeNotificationFromContents)
                {
                    StopObservingChangesIn(valueBeingReplaced);
                }
            }

            if (_propagateChangeNotificationFromContents)
            {
                ObserveChangesIn(value);
            }
            _dictionary[key] = value;
        }

        public DictionaryWithNotification()
            : this(new Dictionary<TKey, TValue>())
        {
        }

        private DictionaryWithNotification(IDictionary<TKey, TValue> dictionary)
        {
            _dictionary = dictionary;
        }

        public void Add(TKey key, TValue value)
        {   
            DictionaryCancelEventArgs<TKey, TValue> args = new DictionaryCancelEventArgs<TKey, TValue>(key, value);
            // A handler sets Cancel on the shared args to stop the add.
            BeforeAdd?.Invoke(this, args);
            if (!args.Cancel)
            {
                // A duplicate key throws here, so Added fires, and the value is observed, only
                // for keys that are new.
                _dictionary.Add(key, value);
                ObserveChangesIn(value);
                Added?.Invoke(this, new DictionaryEventArgs<TKey, TValue>(key, value));
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public ICollection<TKey> Keys
        {
            get
            {
                return _dictionary.Keys;
            }
        }

        /// <summary>
        /// Returns false when the key is absent or a BeforeRemove handler cancels. The value is
        /// unsubscribed before it leaves the store.
        /// </summary>
        public bool Remove(TKey key)
        {
            bool isRemoved = false;
            if (_dictionary.TryGetValue(key, out TValue value))
            {
                var e = new DictionaryCancelEventArgs<TKey, TValue>(key, value);
                BeforeRemove?.Invoke(this, e);
                if (!e.Cancel)
                {
                    StopObservingChangesIn(value);
                    isRemoved = _dictionary.Remove(key);
                    if (isRemoved && Removed != null)
                    {
                        Removed(this, new DictionaryEventArgs<TKey, TValue>(key, value));
                    }
                }
            }

            return isRemoved;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public ICollection<TValue> Values
        {
            get
            {
                return _dictionary.Values;
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                return _dictionary[key];
            }
            set
            {
                // The old value stays null when the key is new. A new key therefore takes the same
                // path and raises Changed, not Added.
                TValue oldValue = default;
                if (_dictionary.TryGetValue(key, out TValue retrievedOldValue))
                {
                    oldValue = retrievedOldValue;
                }
                // TValue is a class, so values are compared by reference. Setting the same
                // IRaisesChanged instance again does nothing. Setting the same plain instance
                // again still raises Changed. Any different value swaps subscriptions and raises
                // Changed.
                if ((oldValue != value) || !(oldValue is IRaisesChanged))
                {
                    StopObservingChangesIn(oldValue);
                    ObserveChangesIn(value);
                    _dictionary[key] = value;
                    Changed?.Invoke(this, new DictionaryEventArgs<TKey, TValue>(key, value));
                }
            }
        }

        private void ObserveChangesIn(TValue value)
        {
            if (value is IRaisesChanged raisesChanged && _propagateChangeNotificationFromContents)
            {
                raisesChanged.Changed += RaiseChangeNotificationFromChild;
            }
        }

        private void RaiseChangeNotificationFromChild(object sender, SettingChangeEventArgs e)
        {
            if (sender is TValue value)
            {
                // The key is found by reference across all entries. If the same value sits under
                // several keys, the first key enumerated is reported.
                TKey key = _dictionary.Where(pair => pair.Value == value).Select(pair => pair.Key).First();
                Changed?.Invoke(this, new DictionaryEventArgs<TKey, TValue>(key, value));
            }
        }

        private void StopObservingChangesIn(TValue value)
        {
            if (value is IRaisesChanged raisesChanged) 
            {
                raisesChanged.Changed -= RaiseChangeNotificationFromChild;
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Goes through Remove one key at a time, so every entry raises BeforeRemove and Removed
        /// and is unobserved. An entry whose removal is cancelled stays.
        /// </summary>
        public void Clear()
        {
            // A copy of the keys is taken, so Remove never runs while the live key collection is
            // being enumerated.
            foreach (TKey key in _dictionary.Keys.ToList())
            {
                Remove(key);
            }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _dictionary.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _dictionary.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return _dictionary.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _dictionary.IsReadOnly;
            }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes only when both key and value match an entry. It then goes through
            // Remove(key), so cancellation and events still apply.
            return Contains(item) && Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }
    }
}
