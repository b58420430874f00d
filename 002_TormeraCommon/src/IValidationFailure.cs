namespace Tormera.Common
{
    /// <summary>
    /// Represents a validation failure reported by <see cref="ISettingsObject.Validate"/> or <see cref="ISettingsObject.ValidationFailed"/>.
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
