using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using log4net.Core;
using log4net.Util;
using Microsoft.Extensions.Logging;

namespace Tormera.Common.WPF.ViewModel;

/// <summary>
/// A view model representing a status message to display in a form.
/// </summary>
public class StatusMessage
{
    /// <summary>Initializes a new instance of the <see cref="StatusMessage"/> class.</summary>
    /// <param name="message">The message to show.</param>
    /// <param name="level">(Optional) The log level.</param>
    public StatusMessage(string message, LogLevel level = LogLevel.Information)
    {
        Message = message;
        Level = level;
    }

    /// <summary>Gets the log level.</summary>
    /// <value>The level.</value>
    public LogLevel Level { get; }

    /// <summary>Gets the message.</summary>
    /// <value>The message.</value>
    public string Message { get; }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
    public override string ToString()
    {
        // The doubled braces are literal, so a warning reads like "{Warning, Disk low}".
        return "{{{0}, {1}}}".FormatWith(Level, Message);
    }
}

/// <summary>
/// A view model representing a collection of status messages to display in a form.
/// </summary>
public class StatusMessageCollection : ObservableCollection<StatusMessage>
{
    /// <summary>
    /// Adds the message to the collection.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="level">The status message level.</param>
    [Obsolete("Use alternate constructor with standard (Microsoft.Extensions.Logging) LogLevel")]
    public void AddMessage(string message, Level level = null)
    {
        // Empty or null messages are dropped silently instead of being added as blank lines.
        if (string.IsNullOrEmpty(message)) return;

        // Adding goes through ApplicationThreadHelper so that it can be called from any thread
        // while WPF binds to the collection.
        ApplicationThreadHelper.Invoke(
            () => Add(new StatusMessage(message, LevelFromLog4Net(level ?? Level.Info))));
    }


    /// <summary>
    /// Adds the message to the collection.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="level">The status message level.</param>
    public void AddMessage(string message, LogLevel level)
    {
        if (string.IsNullOrEmpty(message)) return;

        ApplicationThreadHelper.Invoke(
            () => Add(new StatusMessage(message, level)));
    }

    /// <summary>
    /// Clears the collection.
    /// </summary>
    public new void Clear()
    {
        // Hides the base Clear so that clearing also goes through ApplicationThreadHelper; a call
        // through a base-type reference skips this.
        ApplicationThreadHelper.Invoke(
            () => base.Clear());
    }

    private static
        LogLevel
        LevelFromLog4Net(Level level)
    {
        // Matching is by level name, so any name not listed, including INFO, maps to Information.
        switch (level.Name)
        {
            case "ALERT":
                return LogLevel.Critical;
            case "CRITICAL":
                return LogLevel.Critical;
            case "DEBUG":
                return LogLevel.Debug;
            case "ERROR":
                return LogLevel.Error;
            case "FATAL":
                return LogLevel.Critical;
            case "WARN":
                return LogLevel.Warning;
            default:
                return LogLevel.Information;
        }
    }
}
