/*
 * Raises events after a null check. Any exception from a handler is logged with the handler's
 * declaring type and method name, then rethrown unless propagateExceptions is false.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using log4net;

namespace Tormera.Common
{
    public static class EventHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(EventHelper));

        [DebuggerHidden]
        public static void Raise(EventHandler handler, object sender,
                                 EventArgs args = null, bool propagateExceptions = true)
        {
            if (handler == null) return; // Don't wan't to trigger exception parameter inspection unnecessarily.

            try
            {
                // A null args becomes EventArgs.Empty, so handlers never see null here. The
                // generic overload passes args through as given.
                handler(sender, args ?? EventArgs.Empty);
            }
            catch (Exception x)
            {
                // For a multicast handler, Method is that of the last subscriber, so that is the
                // name logged. A throwing subscriber also stops the ones after it from running.
                LogException(handler.Method, x);

                if (propagateExceptions) throw;
            }
        }

        [DebuggerHidden]
        public static void Raise<T>(EventHandler<T> handler, object sender,
                                    T args, bool propagateExceptions = true) where T : EventArgs
        {
            if (handler == null) return; // Don't wan't to trigger exception parameter inspection unnecessarily.

            try
            {
                handler(sender, args);
            }
            catch (Exception x)
            {
                LogException(handler.Method, x);

                if (propagateExceptions) throw;
            }      
        }

        private static void LogException(System.Reflection.MethodInfo method, Exception e)
        {
            var declaringType = method.DeclaringType;
            // E.g. method OnSaved on type App.Shell gives "Exception seen in event handler
            // App.Shell.OnSaved.". With no declaring type, only the method name appears.
            var message = string.Format(CultureInfo.InvariantCulture,
                                        "Exception seen in event handler {0}{1}.",
                                        declaringType == null ? string.Empty : declaringType.FullName + ".",
                                        method.Name);
            Logger.Error(message, e);
        }
    }
}
