using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Tormera.Core;
using Tormera.Common.Conditions;
using Tormera.Common.Gui;
using Tormera.Common.Licensing;
using Tormera.Core.ExceptionHandling;
using Thread = System.Threading.Thread;

namespace Tormera.Common.Registration
{
    /// <summary>
    /// Class containing static WPF Helper methods...
    /// </summary>
    public static class WpfHelper
    {
        #region Private fields

        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(WpfHelper));
        #endregion

        #region Public Methods

        /// <summary>
        /// This method takes care of common operations that need to
        /// happen as the start of every Tormera WPF application. This
        /// method must be called from the UI thread.
        /// </summary>
        /// <param ref="applicationDomain" />
        /// The AppDomain in which the application has been constructed.
        /// <param ref="applicationName" />
        /// The name of the application. This should either be one of
        /// the values specified in license.xml or the person/company
        /// that this module was developed for.
        /// <param ref="moduleName" />
        /// The name of the module inside the application that is requesting
        /// a license. If there are no licenses at all for this application
        /// then the all the license commands return true.
        /// <param ref="licenseManager" />
        /// The ILicenseManager instance that was resolved in this application.
        /// <param ref="canRun" />
        /// A flag indicating whether the user has access to this section of the
        /// application or not according to the license.xml file...
        /// <param ref="splashScreenFactory" />
        /// A factory that indicates whether or not a splash screen should be shown during this method call (can be null).
        /// </summary>
        public static void CommonStartup(AppDomain applicationDomain, string applicationName, string moduleName,
            out ILicenseManager licenseManager, out ICondition canRun, ISplashScreenFactory splashScreenFactory = null)
        {
            // Bind to the main app domain in order to collect exceptions that were
            // unhandled, raise the security warning (if necessary), and submit the bug
            ExceptionHandler.BindToAppDomain(applicationDomain).SubmitToFogbugz().ShowFriendlyMessage();

            // By default, it takes a very long time (200ms!!) for a new thread pool Thread to be created
            CommonHelper.SetMinimumThreads();

            // If the user indicated there should be a splash screen this is a good time to show it!!!
            ISplashScreen splashScreen = null;
            // The splash screen is optional; every later use of it goes through a null-conditional
            // call.
            if (splashScreenFactory is not null)
            {
                splashScreen = splashScreenFactory.GetSplashScreen();
                // Progress starts at zero before the window is shown, so it never appears with
                // stale values.
                splashScreen.SetProgressTo(Properties.Resources.Initializing, 0, 0);
                splashScreen.Show();
            }

            // Get and verify access to the licensed module
            licenseManager = ObjectFactory.GetNamedInstance<ILicenseManager>(applicationName);
            // The condition is read again after the licence view because the user may enter a
            // licence there; canRun reports the result after that second check.
            canRun = licenseManager.GetLicenseCondition(moduleName);
            if (!canRun.Value)
            {
                // Hidden first so the licence view is not covered by the splash screen.
                splashScreen?.Hide();
                licenseManager.ShowLicenseView(moduleName);
                canRun = licenseManager.GetLicenseCondition(moduleName);
                // If the license is now valid the splash screen is shown again...
                if (canRun.Value)
                    splashScreen?.Show();
            }

            // Templates are registered even when canRun is false; the caller decides what to do
            // with the licence result.
            RegisterAvailableTemplates();
        }

        /// <summary>
        /// This method registers all the templates (used in the main menu)
        /// with their corresponding 'page' types.
        /// </summary>
        public static void RegisterAvailableTemplates()
        {
            // Create the WPF Template manager
            var templateManager = new WpfTemplateManager();

            // Register any templates that are registered with StructureMap
            var registrations = ObjectFactory.GetAllInstances<IWpfTemplateRegistration>();
            foreach (var registration in registrations)
            {
                registration.Register(templateManager);
            }
        }

        /// <summary>
        /// Forces re-evaluation of every Command when the UI Thread next gets time to dispatch input events.
        ///
        /// This event has weak references; command handlers will be garbage collected normally. 
        /// </summary>
        public static void TriggerInvalidateRequerySuggestedOnUiThread()
        {
            // Routed through TriggerOnUiThread so it may be called from any thread.
            TriggerOnUiThread(CommandManager.InvalidateRequerySuggested);
        }

        /// <summary>
        /// This method forces the specified Action to execute on the WPF fundamental UI thread... 
        /// </summary>
        /// <param name="action">The WPF Action to trigger over in the UI Thread</param>
        public static void TriggerOnUiThread(Action action)
        {
            // With no current Application, as in tests, the dispatcher is null and the action runs
            // on the calling thread.
            var dispatcher = Application.Current?.Dispatcher;
            // Compares threads instead of using CheckAccess, because the dispatcher may be null.
            var alreadyOnApplicationThread = Thread.CurrentThread == dispatcher?.Thread;

            if (SpecialLogging.Current.ShowWpfHelperActions)
            {
                _logger.DebugFormat("Trigger requested on UI thread. Already on UI thread: {0}", alreadyOnApplicationThread);
                if (dispatcher is null)
                    _logger.Warn("UI Dispatcher is null. This is unexpected except in test contexts.");
            }

            // Running inline on the UI thread avoids queuing behind pending work, so the action
            // has finished when this method returns.
            if (dispatcher is null || alreadyOnApplicationThread)
            {
                // Let this call happen directly because we're already on the UI thread or we got a null UI dispatcher...
                action();

                if (SpecialLogging.Current.ShowWpfHelperActions)
                    _logger.Debug("Action complete.");
            }
            else
            {
                // This call needs to be marshalled to the fundamental UI thread...
                dispatcher.BeginInvoke(action);

                if (SpecialLogging.Current.ShowWpfHelperActions)
                    _logger.Debug("BeginInvoke triggered.");
            }
        }

        /// <summary>
        /// Unlike TriggerOnUiThread, the returned task completes only after the action has run, and
        /// awaiting it raises any exception the action threw.
        /// </summary>
        public static async Task TriggerOnUiThreadAsync(Action action)
        {            
            var uiDispatcher = Application.Current?.Dispatcher;
            var alreadyOnApplicationThread = Thread.CurrentThread == uiDispatcher?.Thread;

            if (SpecialLogging.Current.ShowWpfHelperActions)
            {
                _logger.DebugFormat("Trigger requested on UI thread. Already on UI thread: {0}", alreadyOnApplicationThread);
                if (uiDispatcher is null)
                    _logger.Warn("UI Dispatcher is null. This is unexpected except in test contexts.");
            }

            // On the inline path the action runs synchronously and any exception escapes before
            // the task is returned.
            if (uiDispatcher is null || alreadyOnApplicationThread)
            {
                // Let this call happen directly because we're already on the UI thread or we got a null UI dispatcher...
                action();

                if (SpecialLogging.Current.ShowWpfHelperActions)
                    _logger.Debug("Action complete.");
            }
            else
            {
                // This call needs to be marshalled to the fundamental UI thread... and awaited so exceptions can be handled correctly...
                if (SpecialLogging.Current.ShowWpfHelperActions)
                    _logger.Debug("Invoking action asynchronously.");

                // Awaiting the DispatcherOperation resumes on the captured context once the UI
                // thread has run the action.
                await uiDispatcher.InvokeAsync(action);
            }
        }

        /// <summary>
        /// Same dispatch rules as the Action overload, but the value the function returns is passed
        /// back to the caller.
        /// </summary>
        public static async Task<TResult> TriggerOnUiThreadAsync<TResult>(Func<TResult> action)
        {
            var uiDispatcher = Application.Current?.Dispatcher;
            var alreadyOnApplicationThread = Thread.CurrentThread == uiDispatcher?.Thread;

            if (SpecialLogging.Current.ShowWpfHelperActions)
            {
                _logger.DebugFormat("Trigger requested on UI thread. Already on UI thread: {0}", alreadyOnApplicationThread);
                if (uiDispatcher is null)
                    _logger.Warn("UI Dispatcher is null. This is unexpected except in test contexts.");
            }

            if (uiDispatcher is null || alreadyOnApplicationThread)
            {
                // Let this call happen directly because we're already on the UI thread or we got a null UI dispatcher...
                return action();
            }

            // This call needs to be marshalled to the fundamental UI thread... and awaited so exceptions can be handled correctly...
            if (SpecialLogging.Current.ShowWpfHelperActions)
                _logger.Debug("Invoking function asynchronously.");

            // The result is produced on the UI thread and then handed back to the awaiting caller.
            return await uiDispatcher.InvokeAsync(action);
        }

        #endregion
    }
}
