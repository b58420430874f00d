using System;
using Microsoft.Extensions.Configuration;

namespace Tormera.Common
{
    /// <summary>
    /// Switches for extra debug logging, read from the "SpecialLogging" section of the
    /// configuration (Tormera.Core.Configuration). All are off when the section is absent.
    /// </summary>
    public class SpecialLogging
    {
        private static readonly Lazy<SpecialLogging> _current = new Lazy<SpecialLogging>(() =>
            Tormera.Core.Configuration.Current.GetSection("SpecialLogging").Get<SpecialLogging>() ?? new SpecialLogging());

        public static SpecialLogging Current => _current.Value;

        /// <summary>Logs each action WpfHelper runs on the UI thread.</summary>
        public bool ShowWpfHelperActions { get; set; }

        /// <summary>Logs the running count of each asynchronous command.</summary>
        public bool ShowExecutionRegistration { get; set; }
    }
}
