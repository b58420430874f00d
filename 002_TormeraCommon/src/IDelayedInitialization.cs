/*
 * Initialization that runs later with a state object, reports whether it has run, and raises an
 * event when done.
 */
using System;

namespace Tormera.Common
{
    public interface IDelayedInitialization
    {
        event EventHandler DelayedInitializationComplete;

        void PerformDelayedInitialization(object state);

        bool DelayedInitializationPerformed { get; }
    }
}
