/*
 * Adapts log4net loggers to the Microsoft.Extensions.Logging ILogger interface. GetLogger wraps
 * the log4net logger for a type in a private adapter. The adapter maps each LogLevel onto a
 * log4net level, checks it before formatting, and writes with the matching method. Trace and Debug
 * both go to log4net Debug, Critical goes to Fatal, and scopes are not kept.
 */
using System;
using log4net;
using Microsoft.Extensions.Logging;

namespace Tormera.Core
{
    /// <summary>
    /// Hands out Microsoft.Extensions.Logging loggers that write through log4net, so both logging
    /// styles end in the same appenders.
    /// </summary>
    public static class Logging
    {
        public static ILogger GetLogger(Type type)
        {
            return new Log4NetLogger(LogManager.GetLogger(type));
        }

        private sealed class Log4NetLogger : ILogger
        {
            private readonly ILog _log;

            public Log4NetLogger(ILog log)
            {
                _log = log;
            }

            /// <summary>
            /// Scopes are ignored: the state never reaches the log output, and a using block over
            /// the returned null is still valid.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel logLevel)
            {
                switch (logLevel)
                {
                    case LogLevel.Trace:
                    case LogLevel.Debug: return _log.IsDebugEnabled;
                    case LogLevel.Information: return _log.IsInfoEnabled;
                    case LogLevel.Warning: return _log.IsWarnEnabled;
                    case LogLevel.Error: return _log.IsErrorEnabled;
                    case LogLevel.Critical: return _log.IsFatalEnabled;
                    // LogLevel.None and any value outside the enum report disabled, so Log drops
                    // them.
                    default: return false;
                }
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                // Checking first means the formatter, which builds the message text, runs only for
                // levels log4net will actually write.
                if (!IsEnabled(logLevel)) return;

                var message = formatter(state, exception);
                switch (logLevel)
                {
                    case LogLevel.Trace:
                    case LogLevel.Debug: _log.Debug(message, exception); break;
                    case LogLevel.Information: _log.Info(message, exception); break;
                    case LogLevel.Warning: _log.Warn(message, exception); break;
                    case LogLevel.Error: _log.Error(message, exception); break;
                    // Only Critical reaches this default branch, because IsEnabled already
                    // rejected None and unknown values.
                    default: _log.Fatal(message, exception); break;
                }
            }
        }
    }
}
