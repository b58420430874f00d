namespace Tormera.Common
{
    /// <summary>
    /// Class to encapsulate the failure of a given object to validate. The message is given as
    /// text; <see cref="LoggableValidationFailure"/> is the localized sibling.
    /// </summary>
    public class ValidationFailure : IValidationFailure
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFailure"/> class.
        /// </summary>
        /// <param name="id">The ID of this failure.</param>
        /// <param name="message">The message informing the user what went wrong</param>
        /// <param name="severity">An indication of the failure's severity.</param>
        public ValidationFailure(string id, string message, ValidationFailureSeverity severity)
        {
            Id = id;
            Message = message;
            Severity = severity;
        }

        public ValidationFailureSeverity Severity { get; }
        public string Message { get; }
        public string Id { get; }
    }
}
