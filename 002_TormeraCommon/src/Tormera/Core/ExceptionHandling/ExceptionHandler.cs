/*
 * Subscribes a handler to an AppDomain's UnhandledException event and returns a binding whose
 * fluent calls switch on further reactions. Every unhandled exception is first logged as fatal.
 * When SubmitToFogbugz was called it is also passed to SilentlySubmitException, and when
 * ShowFriendlyMessage was called and the process is interactive a message box is shown. The flags
 * are read only when the event fires, so fluent calls made after binding still take effect.
 */
using System;
using System.Windows.Forms;
using log4net;
using Tormera.Common;

namespace Tormera.Core.ExceptionHandling
{
    /// <summary>
    /// Watches an AppDomain for unhandled exceptions: each one is logged, and then, as chosen with
    /// the fluent calls, submitted as a bug report and/or explained to the user.
    /// </summary>
    public static class ExceptionHandler
    {
        /// <summary>
        /// Each call subscribes a new binding, so binding the same AppDomain twice logs every
        /// exception twice.
        /// </summary>
        public static ExceptionHandlerBinding BindToAppDomain(AppDomain appDomain)
        {
            return new ExceptionHandlerBinding(appDomain);
        }
    }

    public class ExceptionHandlerBinding
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ExceptionHandler));
        private bool _submit;
        private bool _showFriendlyMessage;

        internal ExceptionHandlerBinding(AppDomain appDomain)
        {
            appDomain.UnhandledException += OnUnhandledException;
        }

        public ExceptionHandlerBinding SubmitToFogbugz()
        {
            _submit = true;
            return this;
        }

        public ExceptionHandlerBinding ShowFriendlyMessage()
        {
            _showFriendlyMessage = true;
            return this;
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. In that case null is logged and submission
            // is skipped, but the message box can still appear.
            var exception = e.ExceptionObject as Exception;
            _logger.Fatal(ExceptionHandlerResources.LastChanceException, exception);

            if (_submit && exception != null)
            {
                exception.SilentlySubmitException();
            }

            // Environment.UserInteractive is false for services and other processes without a
            // desktop, so no dialog is attempted there.
            if (_showFriendlyMessage && Environment.UserInteractive)
            {
                MessageBox.Show(ExceptionHandlerResources.UserExceptionMessage, ExceptionHandlerResources.LastChanceException,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
