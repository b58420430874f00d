using System;

namespace Tormera.Common.IO
{
    /// <summary>
    /// The <see cref="IOutputFile"/> interface provides mechanisms to write data
    /// to a file that conforms to the connector's implementation.  It is only
    /// intended to work relative to the current provider
    /// </summary>
    ///
    /// <para>
    /// The goal of output files is to provide the mechanism to write data to a
    /// file on the connector's host/communication interface without having to worry
    /// about how the connector's data is actually stored.
    /// </para>
    ///
    /// <para>
    /// The net effect is that one can write to the connector's log file without
    /// worrying about whether the implementation will be archives, if there is
    /// sufficient space, will it be converted, what the exact paths are, etc.
    /// </para>
    ///
    /// <para>
    /// Furthermore, the common interface allows for a standard set of "smart" output
    /// from the connector (times appended before lines, specific formatting, etc)
    /// without any knowledge of how the code will actually be called, stored,
    /// archived, etc.  It also allows for throttling output at the source if an operator
    /// wishes to ensure a more predictable upload flows.
    /// </para>
    public interface IOutputFile : IWriter, IDisposable
    {
        /// <summary>
        /// Opens the log file for output.
        /// </summary>
        /// <param name="filename">The filename to open.</param>
        /// <param name="append">If true, the output will be at the end of the file.</param>
        void Open(string filename, bool append = false);
        /// <summary>
        /// Gets a value indicating whether <see cref="IOutputFile"/> is ready for use or not.
        /// </summary>
        bool IsFileOpen { get; }
    }
}
