namespace Tormera.Common
{
    /// <summary>
    /// Represents a validation failure reported to the <see cref="ValidationFailureHandler"/> given to <see cref="ICanValidate.PerformValidation"/>.
    /// </summary>
    public interface IValidationFailure
    {
        /// <summary>
        /// Severity decides whether a failure only warns or blocks the settings.
        /// </summary>
        ValidationFailureSeverity Severity { get; }
        string Message { get; }
        string Id { get; }
    }
}
