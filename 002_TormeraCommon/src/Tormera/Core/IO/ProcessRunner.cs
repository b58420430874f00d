/*
 * Starts an external process from a FilePath and ProcessSettings and returns an IProcess handle
 * over it. Start builds the command line and, when the Mono runtime is present, routes .exe
 * launches through mono. It attaches an output collector when standard output is redirected, then
 * starts the process elevated or directly. Redirected lines are gathered asynchronously into a
 * list shared by the event handler and the returned handle, guarded by locking that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Tormera.Common;

namespace Tormera.Core.IO
{
    public interface IProcess : IDisposable
    {
        /// <summary>Writable only when RedirectStandardInput was set.</summary>
        TextWriter StandardInput { get; }

        void WaitForExit();

        /// <summary>False when the process has not exited within the time.</summary>
        bool WaitForExit(int milliseconds);

        /// <summary>The lines written so far (all of them once the process has exited).</summary>
        IEnumerable<string> GetStandardOutput();
    }

    public interface IProcessRunner
    {
        IProcess Start(FilePath filePath, ProcessSettings settings);
    }

    /// <summary>
    /// Starts processes. Under Mono an .exe is run through "mono".
    /// </summary>
    public class ProcessRunner : IProcessRunner
    {
        public IProcess Start(FilePath filePath, ProcessSettings settings)
        {
            var fileName = filePath.FullPath;
            var arguments = settings.Arguments?.Render() ?? string.Empty;

            // For example, under Mono "C:\tools\a.exe" with arguments "-v" becomes "mono" with
            // "\"C:\tools\a.exe\" -v". With no arguments, TrimEnd removes the trailing space.
            if (IsRunningOnMono && string.Equals(System.IO.Path.GetExtension(fileName), ".exe", StringComparison.OrdinalIgnoreCase))
            {
                arguments = ("\"" + fileName + "\" " + arguments).TrimEnd();
                fileName = "mono";
            }

            var process = new System.Diagnostics.Process
            {
                StartInfo = new System.Diagnostics.ProcessStartInfo(fileName, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = settings.Silent,
                    WindowStyle = settings.Silent ? System.Diagnostics.ProcessWindowStyle.Hidden : System.Diagnostics.ProcessWindowStyle.Normal,
                    RedirectStandardInput = settings.RedirectStandardInput,
                    RedirectStandardOutput = settings.RedirectStandardOutput
                }
            };

            // The list is created even without redirection, so GetStandardOutput then returns an
            // empty sequence.
            var output = new List<string>();
            if (settings.RedirectStandardOutput)
            {
                process.OutputDataReceived += (sender, e) =>
                {
                    // A null Data marks the end of the output stream, not an empty line, so it is
                    // not stored.
                    if (e.Data == null) return;
                    // The handler runs on a different thread from the caller, so each add is
                    // locked against the copy taken in GetStandardOutput.
                    lock (output) output.Add(e.Data);
                };
            }

            // Elevation is attempted only on Windows. On other platforms RequiresElevation has no
            // effect and the process starts normally.
            if (settings.RequiresElevation && RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // The "runas" verb needs the shell.
                process.StartInfo.UseShellExecute = true;
                process.StartElevatingIfNecessary();
            }
            else
            {
                process.Start();
            }

            if (settings.RedirectStandardOutput)
            {
                // Asynchronous reading can only begin once the process is started. Lines written
                // before this call are still buffered in the redirected stream.
                process.BeginOutputReadLine();
            }

            return new RunningProcess(process, output);
        }

        /// <summary>
        /// Mono defines a type named Mono.Runtime, and other runtimes do not, so the lookup returns
        /// null there.
        /// </summary>
        private static bool IsRunningOnMono => Type.GetType("Mono.Runtime") != null;

        private sealed class RunningProcess : IProcess
        {
            private readonly System.Diagnostics.Process _process;
            private readonly List<string> _output;

            public RunningProcess(System.Diagnostics.Process process, List<string> output)
            {
                _process = process;
                _output = output;
            }

            /// <summary>
            /// Reading this throws unless RedirectStandardInput was set before the process started.
            /// </summary>
            public TextWriter StandardInput => _process.StandardInput;

            public void WaitForExit() => _process.WaitForExit();

            public bool WaitForExit(int milliseconds) => _process.WaitForExit(milliseconds);

            public IEnumerable<string> GetStandardOutput()
            {
                // While the process is still running, a snapshot is returned without blocking. The
                // unbounded wait happens only after exit, so it never blocks on a live process.
                if (_process.HasExited)
                {
                    // Waiting without a limit also waits for the last redirected output.
                    _process.WaitForExit();
                }
                // A copy is returned so callers can enumerate it while the handler may still be
                // adding lines.
                lock (_output) return _output.ToArray();
            }

            /// <summary>
            /// Disposing releases the process handle but does not stop the process.
            /// </summary>
            public void Dispose() => _process.Dispose();
        }
    }
}
