/*
 * Exposes an Aborted event for listeners to learn that work was aborted.
 */
using System;

namespace Tormera.Common
{
    public interface IAbortNotifier
    {
        event EventHandler Aborted;
    }
}
