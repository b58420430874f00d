using System;
using System.Globalization;
using System.IO;
using log4net;

namespace Tormera.Common.IO
{
    /// <summary>
    /// This class encapsulates the idea of writing text to an external file.
    /// </summary>
    public sealed class StreamWriterOutputFile : IOutputFile
    {
        private StreamWriter? _output;
        private string? _filename;
        private bool _disposed;

        private readonly ILog _logger = LogManager.GetLogger(typeof (StreamWriterOutputFile));

        /// <summary>
        /// Opens the output with a filename.
        /// </summary>
        /// <param name="filename">The filename to be resolved and opened.</param>
        /// <param name="append">Append to an existing file. Default is false which will overwrite the current file.</param>
        public void Open(string filename, bool append = false)
        {
            try
            {
                var fileUtil = new FileUtility();
                var absolutePath = fileUtil.GetAbsolutePath(filename, StandardFolder.ApplicationDataPath);

                if (IsFileOpen)
                    throw new InvalidOperationException(Core.Util.StringExtensions.FormatWith("StreamWriterOutputFile only supports writing to one file at a time. Attempting to open {0} without first closing {1}", absolutePath, _filename));

                _filename = absolutePath;
                var pathUtility = new PathUtility();
                // Must precede creating the StreamWriter, which fails when the directory is
                // absent.
                pathUtility.IfNecessaryCreateDirectoryFromFilename(_filename);

                _logger.DebugFormat("Opening filename: {0}", _filename);
                // With append false, an existing file is overwritten.
                _output = new StreamWriter(_filename, append);
                IsFileOpen = true;
            }
            catch (Exception ex)
            {
                throw new IOException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.IoErrorOnOpenForWrite, _filename), ex);
            }
        }

        /// <summary>
        /// Forces a flush.
        /// </summary>
        public void Flush()
        {
            _output?.Flush();
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Close()
        {
            _logger.DebugFormat("Closing filename: {0}", _filename);
            _output?.Close();
            IsFileOpen = false;
            _output?.Dispose();
            _output = null;
        }

        /// <summary>
        /// Writes a single line containing the string value passed in using the writing type specified.
        /// </summary>
        /// <param name="line"></param>
        public void WriteLine(string line)
        {
            _logger.DebugFormat("WriteLine - {0}", line);
            _output!.WriteLine(line);
        }

        /// <summary>
        /// Readonly access so that client can know if Open or Close has been called.
        /// </summary>
        public bool IsFileOpen { get; private set; }

        /// <summary>
        /// Dispose the object isntance.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) is called here because both managed and unmanaged resources need
            // to be disposed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Taking care of actual disposal in a non-final call where you can inspect obj references
        /// </summary>
        /// <param name="disposing">Whether we are disposing (vs. in the finalizer)</param>
        private void Dispose(bool disposing)
        {
            // Repeat calls do nothing after the first.
            if (!_disposed)
            {
                if (disposing)
                {
                    _output?.Dispose();
                    _output = null;
                }
                // Indicate that the instance has been disposed.
                _disposed = true;
            }
        }
    }
}
