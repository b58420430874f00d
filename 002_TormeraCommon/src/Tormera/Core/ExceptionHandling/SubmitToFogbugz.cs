// Stand-in: the bug-tracker server these reports were submitted to is not available. A report is
// recorded through log4net (logger "BugReport") instead of being sent anywhere.
using System;
using log4net;

namespace Tormera.Core.ExceptionHandling
{
    public static class SubmitToFogbugz
    {
        private static readonly ILog _logger = LogManager.GetLogger("BugReport");

        /// <summary>
        /// Records a bug report for the exception without telling the user.
        /// </summary>
        public static void SilentlySubmitException(this Exception exception)
        {
            _logger.Error($"Bug report from {AppDomain.CurrentDomain.FriendlyName}: {exception?.GetType().FullName}: {exception?.Message}", exception);
        }
    }
}
