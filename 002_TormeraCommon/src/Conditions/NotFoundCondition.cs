/*
 * Stands in for a named condition that is absent from the license: its value is always false,
 * cannot be set, and ValueChanged is never raised.
 */
using System;

namespace Tormera.Common.Conditions
{
    internal class NotFoundCondition : ICondition
    {
        public NotFoundCondition(string conditionName)
        {
            ConditionName = conditionName;
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// The setter throws NotSupportedException with an explanatory message.
        /// </summary>
        public bool Value { get { return false; } set { throw new NotSupportedException("This object represents a condition that is missing from the license. Its value cannot be modified."); } }

        public string ConditionName { get; private set; }
    }
}
