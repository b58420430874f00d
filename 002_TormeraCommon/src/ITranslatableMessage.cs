using System;

namespace Tormera.Common
{
    /// <summary>
    /// A logged message. The message text is built from MessageId and Parameters rather than
    /// stored, so it can be shown in any language.
    /// </summary>
    public interface ITranslatableMessage
    {
        /// <summary>
        /// A descriptive string describing the source, component, or module where
        /// this message was created. It should also include a version number and/or
        /// the fully-qualified name of the source file where the message was logged.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Gets the level of this message.  This can be any of several
        /// values ranging from Debug through FatalError.
        /// </summary>
        StatusLevel Level { get; }

        /// <summary>
        /// Gets the instant when this message object was created, which is
        /// the instant that it was created.
        /// </summary>
        DateTime LoggedAt { get; }

        /// <summary>
        /// A non-localized string that unambiguously identifies this message.
        /// A message id can be used in the filtering mechanism to simplify the
        /// process of finding interesting or uninteresting message types across
        /// multiple languages.
        /// Also, the dialog / message box generation mechansism looks at the 
        /// Message Id to find whether or not this message has a "do not show again"
        /// state that the user has saved.
        /// </summary>
        string MessageId { get; }

        /// <summary>
        /// Gets a comma-delimited string of arguments that are substituted
        /// into the message string where the format markers ({1}, {2}) are found.
        /// </summary>
        string Parameters { get; }

    }
}
