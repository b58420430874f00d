/*
 * Finds the expiry date behind a condition. It follows LicenseReferenceCondition links until it
 * reaches an ExpireAtCondition or EvaluationCondition, whose Expires is returned.
 */
using System;
using Tormera.Common.Licensing;

namespace Tormera.Common.Conditions
{
    public static class ConditionExtensions
    {
        public static DateTime GetExpiration(this ICondition condition)
        {
            while (condition != null)
            {
                switch (condition)
                {
                    case ExpireAtCondition e:
                        return e.Expires;
                    case EvaluationCondition e:
                        return e.Expires;
                    case LicenseReferenceCondition e:
                        condition = e.ReferencedCondition;
                        break;
                    default:
                        condition = null;
                        break;
                }
            }

            // Any other condition type, or a null at any step, means no expiry, and
            // DateTime.MaxValue is returned.
            return DateTime.MaxValue;
        }
    }
}
