/*
 * Formats a message from a template looked up by message id in Messages, filling it with the
 * comma-separated Parameters, and hands back the inner content unchanged when no template matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using log4net;

namespace Tormera.Common.Messages
{
    public class LocalizedMessageProviderBase : ILocalizedMessageProvider
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(LocalizedMessageProviderBase));

        protected Dictionary<string, string> Messages { get; } = new Dictionary<string, string>();

        public string GetLocalizedMessageFor(ITranslatableMessage message, string innerContent)
        {
            // An empty Parameters still yields one empty argument, so a template using {0} formats
            // that slot as empty.
            var parameters = string.IsNullOrEmpty(message.Parameters)
                ? new[] { string.Empty }
                : message.Parameters.Split(',');

            if (Messages.TryGetValue(message.MessageId, out string template))
            {
                string result;
                try
                {
                    result = string.Format(CultureInfo.CurrentCulture, template, parameters);
                }
                catch (FormatException)
                {
                    // A template needing more arguments than given, such as {1} with Parameters
                    // "5", ends here and yields the bare message id.
                    _logger.ErrorFormat("Cannot localize message {0} (with parameters {1})", message.MessageId, message.Parameters);
                    result = message.MessageId;
                }
                return result;
            }

            return innerContent;
        }
    }
}
