/*
 * Named signals: a subscriber registers an action for a signal name and data type. A raise sends
 * data, or none, under a name.
 */
using System;

namespace Tormera.Common
{
    public interface IApplicationSignalSource
    {
        void SubscribeToSignal<TDataType>(string signalName, Action<TDataType> action)
            where TDataType : class;

        void RaiseSignal<TDataType>(string signalName, TDataType data);

        void RaiseSignal(string signalName);
    }
}
