/*
 * Combines conditions with logical AND. Value is true only when every member condition is true,
 * and ValueChanged fires only when that combined result flips. Membership and change tracking come
 * from CombinedConditionBase, which calls UpdateCurrentValue after each add, remove or member
 * change.
 */
using System.ComponentModel;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Globalization;
using System.Collections.Generic;

namespace Tormera.Common.Conditions
{
    [DefaultProperty("Value"), SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This class fulfills 'and' functionality.")]
    public sealed class AndCondition : CombinedConditionBase
    {
        public AndCondition(IEnumerable<ICondition> conditions = null)
            : base(conditions)
        {
        }

        protected override void UpdateCurrentValue()
        {
            // All over an empty list is true, so after removing the last member through Remove the
            // combined value becomes true.
            bool currentValue = Conditions.All(condition => condition.Value);

            if (currentValue != CombinedValue)
            {
                CombinedValue = currentValue;
                RaiseValueChanged();
            }
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Produces text such as "AndCondition Value=False (Inner values:
            // SimpleCondition-True,ExpireAtCondition-False)", listing each member's type name and
            // current value.
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "AndCondition Value={0} (Inner values: ", Value);
            IEnumerable<string> stringValues = from condition in Conditions
                                               select string.Format(CultureInfo.InvariantCulture, "{0}-{1}", condition.GetType().Name, condition.Value);
            stringBuilder.Append(string.Join(",", stringValues.ToArray()));
            stringBuilder.Append(')');
            return stringBuilder.ToString();
        }
    }
}
