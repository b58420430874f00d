namespace Tormera.Core.IO
{
    /// <summary>
    /// How ProcessRunner starts a process.
    /// </summary>
    public class ProcessSettings
    {
        public ProcessArgumentBuilder Arguments { get; set; }

        /// <summary>No window is shown.</summary>
        public bool Silent { get; set; }

        /// <summary>On Windows the process is started with the "runas" verb unless already elevated.</summary>
        public bool RequiresElevation { get; set; }

        public bool RedirectStandardInput { get; set; }

        public bool RedirectStandardOutput { get; set; }
    }
}
