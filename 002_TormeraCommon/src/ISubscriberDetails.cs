/*
 * Internal list of typed subscriber actions, notified together with a data object.
 */
using System;

namespace Tormera.Common
{
    internal interface ISubscriberDetails
    {
        void NotifySubscribers(object data);

        void Add<TDataType>(Action<TDataType> action);
    }
}
