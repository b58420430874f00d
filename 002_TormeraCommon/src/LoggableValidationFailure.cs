/*
 * Records a validation failure with its source, message id, severity and UTC creation time.
 * Severity is mapped to a status level once, in the constructor. The message text comes from a
 * shared localizer, resolved through ObjectFactory when the type is first used.
 */
using System;

namespace Tormera.Common {
    public class LoggableValidationFailure : IValidationFailure, ITranslatableMessage {
        static readonly ILocalizedMessageProvider Localizer = ObjectFactory.GetInstance<ILocalizedMessageProvider>();

        public LoggableValidationFailure(string source, string messageId, ValidationFailureSeverity severity) {
            Source = source;
            Id = messageId;
            MessageId = messageId;
            Severity = severity;
            Level = GetStatusLevelFor(severity);
        }

        /// <summary>
        /// An unknown severity value throws here, so construction fails rather than yielding an
        /// object without a level.
        /// </summary>
        static StatusLevel GetStatusLevelFor(ValidationFailureSeverity severity) {
            switch (severity) {
                case ValidationFailureSeverity.Warning:
                    return StatusLevel.Warning;
                case ValidationFailureSeverity.Error:
                    return StatusLevel.Error;
                case ValidationFailureSeverity.FatalError:
                    return StatusLevel.FatalError;
                default:
                    throw new ArgumentOutOfRangeException("severity", severity, null);
            }
        }

        public ValidationFailureSeverity Severity { get; }
        /// <summary>
        /// Localized on every read, not cached, so ToString also triggers a lookup.
        /// </summary>
        public string Message => Localizer.GetLocalizedMessageFor(this, string.Empty);

        public string Id { get; }

        public string Source { get; }

        public StatusLevel Level { get; }

        public DateTime LoggedAt { get; } = DateTime.UtcNow;

        public string MessageId { get; }

        public string Parameters { get; set; }

        public override string ToString() {
            return "{LoggableValidationFailure Message: " + Message + "}";
        }
    }
}
