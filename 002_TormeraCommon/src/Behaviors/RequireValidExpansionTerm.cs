/*
 * Rejects a string whose counts of opening and closing braces differ, using a localized message. A
 * value that is not a string passes.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace Tormera.Common.Behaviors
{
    public class RequireValidExpansionTerm : ValidationRule
    {
        public RequireValidExpansionTerm()
        {
            ValidationStep = ValidationStep.RawProposedValue;
        }

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
            if (value is not string stringValue)
            {
                return ValidationResult.ValidResult;
            }

            // Only the two counts are compared, not their order, so "}{" passes while "{a" fails.
            if (stringValue.Count(p => (p == '{')) != stringValue.Count(p => p == '}'))
            {
                return new ValidationResult(false, Properties.Resources.InvalidExpansionTerm_MismatchedBraces);
            }
            return ValidationResult.ValidResult;
        }
    }
}
