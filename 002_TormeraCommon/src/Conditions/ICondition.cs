/*
 * Declares a boolean condition with a settable value and an event for when that value changes.
 */
using System;

namespace Tormera.Common.Conditions
{
    public interface ICondition
    {
        event EventHandler ValueChanged;
        bool Value { get; set; }
    }
}
