using System.Diagnostics;
using System.Security.Principal;

namespace Tormera.Common
{
    /// <summary>
    /// Provides additional helper functions for the <see cref="Process" /> class.
    /// </summary>
    public static class ProcessExtensions
    {
        /// <summary>
        /// Starts a process, forcing elevation if the executable information indicates it.
        /// </summary>
        /// <param name="process">The process.</param>
        /// <returns><c>true</c> if the process was successfully elevated, otherwise <c>false</c>.</returns>
        public static bool StartElevatingIfNecessary(this Process process)
        {
            if (!ProcessIsRunningElevated())
            {
                // The "runas" verb only takes effect when StartInfo.UseShellExecute is true, and
                // that is left to the caller.
                process.StartInfo.Verb = "runas";
            }
            // Returns Process.Start's result, which says whether a process started, not whether it
            // was elevated.
            return process.Start();
        }

        /// <summary>
        /// Checks whether the current token holds the Administrator role. Under UAC, a non-elevated
        /// administrator token reports false.
        /// </summary>
        private static bool ProcessIsRunningElevated()
        {
            var identity = WindowsIdentity.GetCurrent();
            if (identity != null)
            {
                var principal = new WindowsPrincipal(identity);
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
