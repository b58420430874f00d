namespace Tormera.Common
{
    /// <summary>
    /// An enumeration of severity for <see cref="IValidationFailure"/>.
    /// </summary>
    public enum ValidationFailureSeverity
    {
        /// <summary>
        /// Ordered by rising severity.
        /// </summary>
        Warning,
        Error,
        FatalError
    }
}
