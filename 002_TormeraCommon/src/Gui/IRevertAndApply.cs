/*
 * Raises revert and apply events and carries a settable enable condition.
 */
using System;
using Tormera.Common.Conditions;

namespace Tormera.Common.Gui
{
    public interface IRevertAndApply
    {
        event EventHandler Revert;
        event EventHandler Apply;
        ICondition EnableCondition { get; set; }
    }
}
