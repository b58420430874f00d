using System;
using Microsoft.Extensions.Configuration;

namespace Tormera.Core
{
    /// <summary>
    /// The application's configuration, read once from the optional appsettings.json in the
    /// application folder.
    /// </summary>
    public static class Configuration
    {
        private static readonly Lazy<IConfiguration> _current = new Lazy<IConfiguration>(() =>
            new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: true)
                .Build());

        public static IConfiguration Current => _current.Value;
    }
}
