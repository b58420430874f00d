/*
 * Keeps written lines in memory and gives them back through Lines, which splits the accumulated
 * text on newlines.
 */
using System;
using System.IO;
using System.Linq;
using Tormera.Core.Util;

namespace Tormera.Common.IO
{
    public class WrappedStringWriter : IWriter
    {
        private readonly StringWriter _writer = new StringWriter();

        public void WriteLine(string line)
        {
            _writer.WriteLine(line);
        }

        public void Flush()
        {
            _writer.Flush();
        }

        public void Close()
        {
            _writer.Close();
        }

        /// <summary>
        /// Lines is rebuilt from the whole buffer each time it is read, so every call copies all
        /// the text written so far.
        /// </summary>
        public string[] Lines => _writer.ToString().SplitOnNewlineRemovingEmptyEntries().ToArray();

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _writer?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
