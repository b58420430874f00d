/*
 * Presents one system log message for a bound list view. The logged time is converted to local
 * time once and split into a date and a time of day. The status level picks an icon, and the text
 * is localized on first read and then kept.
 */
using System;
using System.Drawing;

namespace Tormera.Common.Gui.SystemLog
{
    class BindableLogDetails
    {

        private readonly ILocalizedMessageProvider _localizeUsing;
        private readonly ISystemLogMessage _message;
        private string _localized;
        private DateTime _localTime;

        public BindableLogDetails(ISystemLogMessage message, ILocalizedMessageProvider localizeUsing)
        {
            _message = message;
            // Converted here once, so Date and Time always read the same local instant.
            _localTime = message.LoggedAt.ToLocalTime();
            _localizeUsing = localizeUsing;
        }

        public DateTime Date
        {
            get { return _localTime.Date; }
        }
        public TimeSpan Time
        {
            get { return _localTime.TimeOfDay; }
        }
        public Image Level
        {
            get
            {
                switch (_message.Level)
                {
                    case StatusLevel.Warning:
                        return CommonResources.fxcop_warning;
                    // Error and FatalError share one icon, and any other level shows the information
                    // icon.
                    case StatusLevel.Error:
                    case StatusLevel.FatalError:
                        return CommonResources.fxcop_error;
                    default:
                        return CommonResources.information;
                }
            }
        }
        public string Message
        {
            get
            {
                // An empty or null result is not kept, so the provider is asked again on each read
                // until it returns text.
                if (string.IsNullOrEmpty(_localized))
                    _localized = _localizeUsing.GetLocalizedMessageFor(_message, string.Empty);
                return _localized;
            }
        }
    }
}
