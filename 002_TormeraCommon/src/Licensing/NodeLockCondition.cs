/*
 * A license condition that holds only when the license's "Node" string property equals this
 * machine's identifier. An invalid license gives false instead of an exception. Validation reports
 * a NodeIdMismatch error through the handler, showing the licensed node value or "Not Available",
 * and then returns the value.
 */
using System;
using System.Globalization;
using Tormera.Common.Conditions;
using Tormera.Common.Properties;
using Tormera.Common.Services;

namespace Tormera.Common.Licensing
{
    internal class NodeLockCondition : ICondition, ICanValidate
    {
        private readonly ILicenseManager _licenseManager;

        public event EventHandler? ValueChanged;

        public NodeLockCondition(ILicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
        }

        public bool Value
        {
            get
            {
                var result = false;
                try
                {
                    var property = _licenseManager.GetLicenseProperty<StringProperty>("Node");
                    // The comparison is ordinal, so the licensed value must match the identifier's
                    // uppercase hex form, in groups such as "1A2B-3C4D-5E6F", exactly.
                    result = string.Equals(NodeLockFactory.GetNodeIdentifier(), property.ValueAsString, StringComparison.Ordinal);
                }
                catch (InvalidLicenseException)
                {
                    // Safely rollthrough so we return false just below
                }
                return result;
            }
            set { throw new NotSupportedException(); }
        }

        public bool PerformValidation(ValidationFailureHandler failureHandler, IContext validationContext)
        {
            if (!Value)
            {
                string message = "Not Available";
                try
                {
                    message = _licenseManager.GetLicenseProperty<StringProperty>("Node").ValueAsString;
                }
                catch (InvalidLicenseException)
                {
                    // Safely roll through with "Not Available"
                }
                var failure = new ValidationFailure("NodeIdMismatch", string.Format(CultureInfo.CurrentCulture, Resources.NodeIdMismatchMessage, message), ValidationFailureSeverity.Error);
                failureHandler(this, failure);
            }

            // Value is read again here, which queries the license once more.
            return Value;
        }
    }
}
