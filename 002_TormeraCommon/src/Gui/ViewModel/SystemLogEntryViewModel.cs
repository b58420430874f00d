/*
 * Pairs a raw system log message with its already-localized text; Level and TimeStampLocal read
 * the message on every access, converting the logged time to local time each time.
 */
using System;
namespace Tormera.Common.Gui.ViewModel
{
    public class SystemLogEntryViewModel
    {
        public SystemLogEntryViewModel(ISystemLogMessage message, string localizedMessageText)
        {
            RawMessage = message;
            Message = localizedMessageText;
        }

        public ISystemLogMessage RawMessage { get; }
        public StatusLevel Level => RawMessage.Level;
        public string Message { get; }

        public DateTime TimeStampLocal => RawMessage.LoggedAt.ToLocalTime();
    }
}
