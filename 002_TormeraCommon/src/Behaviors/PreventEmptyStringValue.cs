/*
 * Rejects a proposed value that is null, empty, whitespace-only or not a string, and reports the
 * settable Message. It runs on the raw value before any conversion.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Tormera.Common.Behaviors
{
    public class PreventEmptyStringValue : ValidationRule
    {
        public PreventEmptyStringValue()
        {
            Message = "Empty or whitespace-only values are not permitted.";
            ValidationStep = ValidationStep.RawProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A non-string value becomes null under "as string", so it fails too.
            return string.IsNullOrWhiteSpace(value as string) 
                ? new ValidationResult(false, Message) 
                : ValidationResult.ValidResult;
        }

        public string Message { get; set; }
    }
}
