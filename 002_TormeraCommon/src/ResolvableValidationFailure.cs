using System;

namespace Tormera.Common
{
    /// <summary>
    /// Class to encapsulate the failure of a given object to validate
    /// </summary>
    public class ResolvableValidationFailure : ValidationFailure, IResolvableValidationFailure
    {
        private readonly Func<bool> _resolveUsing;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResolvableValidationFailure"/> class.
        /// </summary>
        /// <param name="id">The ID of this failure.</param>
        /// <param name="message">The message informing the user what went wrong</param>
        /// <param name="severity">An indication of the failure's severity.</param>
        /// <param name="resolveUsing">An action to call to attempt to resolve this problem.</param>
        public ResolvableValidationFailure(string id, string message, ValidationFailureSeverity severity, Func<bool> resolveUsing)
            : base(id, message, severity)
        {
            // The delegate is stored as given. Every Resolve call invokes it again, so resolving
            // twice runs the action twice.
            _resolveUsing = resolveUsing;
        }

        /// <summary>
        /// Attempts to resolve the validation failure.
        /// </summary>
        /// <returns>true if resolved, false otherwise</returns>
        public bool Resolve()
        {
            // The delegate's result is passed through unchanged as the resolved flag.
            return _resolveUsing.Invoke();
        }
    }
}
