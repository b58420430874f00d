/*
 * Keeps one list of wrapped subscriber actions per signal name under a lock. Subscribing adds a
 * wrapper that filters by data type, and raising copies the list inside the lock, then calls each
 * wrapper outside it. A handler can therefore subscribe during delivery without changing the list
 * being walked, and other threads are not held up while handlers run.
 */
using System;
using System.Collections.Generic;

namespace Tormera.Common
{
    /// <summary>
    /// Delivers named signals to their subscribers. A subscriber gets the data when it is of the
    /// subscribed type; a signal raised without data gives it null.
    /// </summary>
    public class ApplicationSignalSource : IApplicationSignalSource
    {
        private readonly Dictionary<string, List<Action<object>>> _subscriptions = new Dictionary<string, List<Action<object>>>();

        public void SubscribeToSignal<TDataType>(string signalName, Action<TDataType> action)
            where TDataType : class
        {
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(signalName, out var actions))
                {
                    actions = new List<Action<object>>();
                    _subscriptions.Add(signalName, actions);
                }
                // The wrapper checks the runtime type of the data. For example, a string raised to
                // an Action<Uri> subscriber is dropped without notice, while null passes through
                // as null.
                actions.Add(data =>
                {
                    if (data == null || data is TDataType)
                    {
                        action(data as TDataType);
                    }
                });
            }
        }

        public void RaiseSignal<TDataType>(string signalName, TDataType data)
        {
            Action<object>[] actions;
            lock (_subscriptions)
            {
                // A name nobody subscribed to delivers nothing.
                if (!_subscriptions.TryGetValue(signalName, out var subscribed)) return;
                // Subscriptions added while this delivery runs only see later raises.
                actions = subscribed.ToArray();
            }

            foreach (var action in actions)
            {
                action(data);
            }
        }

        public void RaiseSignal(string signalName)
        {
            RaiseSignal<object>(signalName, null);
        }
    }
}
